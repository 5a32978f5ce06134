/*
 * Holds an application's use cases as one fixed tree node and answers questions about them.
 * IsOperationAllowed and PerformOperation limit the node to receiving pasted use cases.
 * resolveGuids hands the model to each use case. The query methods scan every use case, match on
 * role and ApplicationData or on each call's role, action and component, and gather names into a
 * UniqueItemArrayList so each name appears once.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// This class is the container for Application Use Case objects.
	/// </summary>
	/// 
	public class ApplicationUseCasesGroup : TMObjectCollection
	{
		public ApplicationUseCasesGroup()
		{
			// Descriptive Name of the group
			Name = "Application Use Cases Group";
			TMNodeType = TMNodeType.NonEditable;
		}

		// !! This property is not used by the Treeview control
		// It is provided to generate prettier XML.
		[XmlArrayItem(typeof(ApplicationUseCase))]
		public IList ApplicationUseCases
		{
			// Returns Collection itself, so serialization sees the same items the tree edits.
			get{return Collection;}
		}

		public override Type myEditableChildrenType()
		{
			return typeof(ApplicationUseCase);
		}

		public override bool resolveGuids(TMBaseObject tm)
		{
			// Each use case resolves against the whole model, and the result is true whatever the
			// children do.
			foreach(ApplicationUseCase a in this.Collection)
				a.resolveGuids(tm);
			return true;
		}

		public override string GetChildName()
		{
			return "Application Use Case";
		}

		/// <summary>
		/// Create a new child
		/// </summary>
		public override object NewChild()
		{
			return new ApplicationUseCase();
		}

		/// <summary>
		/// The group cannot be copied, cut, deleted or moved. Paste is accepted for any object
		/// passing the is test, which includes derived types, and unknown operations are refused.
		/// </summary>
		public override bool IsOperationAllowed(EnumAllowedOperations oper, ThreatModel tm, TMBaseObject obj)
		{
			switch(oper)
			{
				case EnumAllowedOperations.Copy:
					return false;
				case EnumAllowedOperations.Cut:
					return false;
				case EnumAllowedOperations.Delete:
					return false;
				case EnumAllowedOperations.HaveChildren:
					return true;
				case EnumAllowedOperations.Move:
					return false;
				case EnumAllowedOperations.Paste:
					if(obj is ApplicationUseCase)
						return true;
					else
						return false;
				default:
					return false;

			}
		}
		public override TMBaseObject PerformOperation(EnumAllowedOperations oper, TMBaseObject obj)
		{
			// Only a Paste whose object has the exact runtime type ApplicationUseCase is added.
			// Anything else returns null and leaves the collection unchanged.
			if(oper==EnumAllowedOperations.Paste)
				if(obj.GetType()==myEditableChildrenType())
				{
					Collection.Add(obj);
					return obj;
				}
			return null;
		}

		/// <summary>
		/// True when some use case lists the role, has the same ApplicationData (compared with ==)
		/// and has the requested CRUD flag set. The loop keeps scanning after a hit, so the result
		/// is an OR over all matches. An empty group gives false.
		/// </summary>
		public bool IsAvailable(Role oRole, ApplicationData oData, EnumCRUD oper)
		{
			bool retVal=false;
			foreach(ApplicationUseCase oUsecase in Collection)
				if(oUsecase.Roles.Contains(oRole)&&(oUsecase.ApplicationData==oData))
					switch (oper)
					{
						case EnumCRUD.Create:
							if(oUsecase.Create==true)
								retVal=true;
							break;
						case EnumCRUD.Read:
							if(oUsecase.Read==true)
								retVal=true;
							break;
						case EnumCRUD.Update:
							if(oUsecase.Update==true)
								retVal=true;
							break;
						case EnumCRUD.Delete:
							if(oUsecase.Delete==true)
								retVal=true;
							break;
					}
			return retVal;
		}
		/// <summary>
		/// Same filter as IsAvailable, but collects the matching use-case names.
		/// </summary>
		public ArrayList FindSupportingUseCases(Role r, ApplicationData d, EnumCRUD o)
		{
			UniqueItemArrayList retVal=new UniqueItemArrayList();
			foreach(ApplicationUseCase oUsecase in Collection)
				if(oUsecase.Roles.Contains(r)&&(oUsecase.ApplicationData==d))
					switch (o)
					{
						case EnumCRUD.Create:
							if(oUsecase.Create==true)
								retVal.Add(oUsecase.Name);
							break;
						case EnumCRUD.Read:
							if(oUsecase.Read==true)
								retVal.Add(oUsecase.Name);
							break;
						case EnumCRUD.Update:
							if(oUsecase.Update==true)
								retVal.Add(oUsecase.Name);
							break;
						case EnumCRUD.Delete:
							if(oUsecase.Delete==true)
								retVal.Add(oUsecase.Name);
							break;
					}
			return retVal;
		}
		/// <summary>
		/// Keeps calls that list the role and whose component has c's Guid. For example, use case
		/// Login with call CheckPassword yields "[Login] CheckPassword".
		/// </summary>
		public ArrayList FindSupportingCalls(Role r, TMBaseObject c)
		{
			UniqueItemArrayList retVal=new UniqueItemArrayList();
			foreach(ApplicationUseCase oUc in Collection)
				foreach (Call oCall in oUc.Calls)
					if(oCall.Roles.Contains(r)&&(oCall.Component.Guid==c.Guid))
						retVal.Add("["+oUc.Name+"] "+oCall.Name);
			return retVal;
		}
		/// <summary>
		/// Also requires the call's Action to equal action exactly, and returns only use-case
		/// names.
		/// </summary>
		public ArrayList FindSupportingUseCases(Role r, string action, TMBaseObject c)
		{
			UniqueItemArrayList retVal=new UniqueItemArrayList();
			foreach(ApplicationUseCase oUc in Collection)
				foreach (Call oCall in oUc.Calls)
					if(oCall.Roles.Contains(r)&&(oCall.Action==action)&&(oCall.Component.Guid==c.Guid))
						retVal.Add(oUc.Name);
			return retVal;
		}
		public ApplicationUseCase GetUseCase(Call c)
		{
			foreach (ApplicationUseCase uc in Collection)
				if(uc.Calls.Contains(c))
					return uc;
			return null;
		}
		public override string ObjectsLocking(ThreatModel tm)
		{
			return null;
		}

		/// <summary>
		/// Counts as present when a stored use case shares at least one role and has the same four
		/// CRUD flags and ApplicationData. Names, Guids and calls are ignored. For example, stored
		/// {Admin, Read, Orders} matches a query {Admin, Clerk, Read, Orders}.
		/// </summary>
		public bool Contains(ApplicationUseCase uc)
		{
			foreach(ApplicationUseCase oUsecase in Collection)
			{
				bool checkRoles=false;
				foreach(Role r in oUsecase.Roles)
					if(uc.Roles.Contains(r))
					{
						checkRoles=true;
						break;
					}
				if(checkRoles&&
					(oUsecase.Create==uc.Create)&&
					(oUsecase.Read==uc.Read)&&
					(oUsecase.Update==uc.Update)&&
					(oUsecase.Delete==uc.Delete)&&
					(oUsecase.ApplicationData==uc.ApplicationData)
					)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Same match rule as Contains, but returns the first matching stored use case, or null.
		/// </summary>
		public ApplicationUseCase Get(ApplicationUseCase uc)
		{
			foreach(ApplicationUseCase oUsecase in Collection)
			{
				bool checkRoles=false;
				foreach(Role r in oUsecase.Roles)
					if(uc.Roles.Contains(r))
					{
						checkRoles=true;
						break;
					}
				if(checkRoles&&
					(oUsecase.Create==uc.Create)&&
					(oUsecase.Read==uc.Read)&&
					(oUsecase.Update==uc.Update)&&
					(oUsecase.Delete==uc.Delete)&&
					(oUsecase.ApplicationData==uc.ApplicationData)
					)
					return oUsecase;
			}
			return null;
		}
	}
}
