/*
 * Defines the service kind of role, which differs from its base only in its default name and in
 * Clone; Clone copies the fields and adds a clone of each identity child.
 */
namespace BranoRex.Torpedo2.TMObjectModel
{
	public class ServiceRole:Role
	{
		public ServiceRole()
		{
			this.TMNodeType = TMNodeType.Editable ;

			this.Name = "Service Role";
		}

		public override TMBaseObject Clone() {
			ServiceRole c = new ServiceRole();
			c.AuthenticationMechanism = this.AuthenticationMechanism;
			foreach(Identity i in this.Collection) c.Add(i.Clone());
			c.Description = this.Description;
			c.Name = this.Name;
			c.Weight = this.Weight;
			return c;
		}
	}
}
