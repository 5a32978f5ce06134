namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// An identity that a role stands for, such as an account a component runs as. As a role
	/// itself, it shares the role's delete checks and reference updates.
	/// </summary>
	public class Identity : Role
	{
		public Identity()
		{
			this.Name = "Identity";
		}
	}
}
