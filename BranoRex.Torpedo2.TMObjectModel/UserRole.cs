/*
 * Defines the user kind of role, which differs from its base only in its default name and in
 * Clone; Clone copies the fields and adds a clone of each identity child.
 */
namespace BranoRex.Torpedo2.TMObjectModel
{
	public class UserRole:Role
	{
		public UserRole()
		{
			this.TMNodeType = TMNodeType.Editable ;
			this.Name = "User Role";
		}

		public override TMBaseObject Clone() {
			UserRole c = new UserRole();
			c.AuthenticationMechanism = this.AuthenticationMechanism;
			foreach(Identity i in this.Collection) c.Add(i.Clone());
			c.Description = this.Description;
			c.Name = this.Name;
			c.Weight = this.Weight;
			return c;
		}
	}
}
