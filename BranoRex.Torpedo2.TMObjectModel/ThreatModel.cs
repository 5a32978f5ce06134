/*
 * Forms the root of a threat model: it owns the business objectives, application decomposition,
 * use cases, attack pattern library and threats, plus a description, application name and numeric
 * ID. The constructor creates every group, so a new model starts with all five present, though the
 * public setters can replace any of them later. resolveGuids walks the groups in a fixed order.
 * MergeThreatModel folds a second model into this one by matching entities by Guid and adding the
 * missing ones. For some entity kinds it also combines or overwrites the contents of entries that
 * match.
 */
using System;

namespace BranoRex.Torpedo2.TMObjectModel
{
	public class ThreatModel : TMBaseObject
	{
		private string mDescription="";
		private int mMSAppsID = 0;
		private string mApplicationName="";

		private BusinessObjectivesGroup _businessObjectivesGroup;
		public BusinessObjectivesGroup BusinessObjectivesGroup
		{
			get{return _businessObjectivesGroup;}
			set{_businessObjectivesGroup = value;}
		}

		private ApplicationDecompositionGroup _applicationDecompositionGroup;
		public ApplicationDecompositionGroup ApplicationDecompositionGroup
		{
			get{return _applicationDecompositionGroup;}
			set{_applicationDecompositionGroup = value;}
		}

		private ApplicationUseCasesGroup _applicationUseCasesGroup;
		public ApplicationUseCasesGroup ApplicationUseCasesGroup
		{
			get{return _applicationUseCasesGroup;}
			set{_applicationUseCasesGroup = value;}
		}

		private AttackPatternLibrary oAPL;
		public AttackPatternLibrary AttackPatternLibrary
		{
			get{return oAPL;}
			set{oAPL = value;}
		}
		private Threats oThreats;
		public Threats Threats
		{
			get{return oThreats;}
			set{oThreats = value;}
		}
		public bool threatExists=true;

		public string Description
		{
			get{return mDescription;}
			set{mDescription=value;}
		}

		public int MSAppsID
		{
			get{return mMSAppsID;}
			set{mMSAppsID=value;}
		}

		public string ApplicationName
		{
			get{return mApplicationName;}
			set{mApplicationName=value;}
		}
		public ThreatModel()
		{
			Name = "Threat Model";
			_businessObjectivesGroup = new BusinessObjectivesGroup();
			_applicationDecompositionGroup = new ApplicationDecompositionGroup();
			_applicationUseCasesGroup = new ApplicationUseCasesGroup();
			oAPL = new AttackPatternLibrary();
			oThreats = new Threats();
		}
		/// <summary>
		/// Returns null because the root has no child type that can be created, which matches
		/// HaveChildren being refused below.
		/// </summary>
		public override Type myEditableChildrenType()
		{
			return null;
		}
		public void resolveGuids()
		{
			// Resolves the model's references using the model itself as the lookup source.
			resolveGuids(this);
		}

		/// <summary>
		/// Works on the groups of tm, not of this object, and casts tm to ThreatModel, so any other
		/// TMBaseObject throws InvalidCastException. The business objectives group is not visited.
		/// </summary>
		public override bool resolveGuids(TMBaseObject tm)
		{
			((ThreatModel)tm).ApplicationDecompositionGroup.resolveGuids(tm);
			((ThreatModel)tm).AttackPatternLibrary.resolveGuids(tm);
			//Run this before the Threats since Threats reference the Application Use Cases
			((ThreatModel)tm).ApplicationUseCasesGroup.resolveGuids(tm);
			((ThreatModel)tm).Threats.resolveGuids(tm);
			return true;
		}

		public override bool IsOperationAllowed(EnumAllowedOperations oper,ThreatModel tm, TMBaseObject obj)
		{
			// Every operation is refused, so the root cannot be copied, cut, deleted, moved or
			// pasted into, and it reports no children for HaveChildren.
			switch(oper)
			{
				case EnumAllowedOperations.Copy:
					return false;
				case EnumAllowedOperations.Cut:
					return false;
				case EnumAllowedOperations.Delete:
					return false;
				case EnumAllowedOperations.HaveChildren:
					return false;
				case EnumAllowedOperations.Move:
					return false;
				case EnumAllowedOperations.Paste:
					return false;
				default:
					return false;
			}
		}
		public override string ObjectsLocking(ThreatModel tm)
		{
			return null;	
		}
		/// <summary>
		/// This function merges into this threat model all the threat entities of the given threat model,
		/// so that it holds the entities of both the user defined and core threat models
		/// </summary>
		/// <param name="src">The threat model whose entities are merged in</param>
		public void MergeThreatModel(ThreatModel src)
		{
			// A null source leaves this model unchanged.
			if(src==null)
				return;
			//merge the Business Objectives
			foreach(BusinessObjective bo in src.BusinessObjectivesGroup.BusinessObjectives)
			{
				// Entries are matched only by Guid. A source entry whose Guid is already here is
				// skipped even if its other fields differ, and the existing entry is left as it
				// is.
				if(!this.BusinessObjectivesGroup.Contains(bo.Guid))
				{
					this.BusinessObjectivesGroup.Add(bo);
				}
			}
			//merge the Application Data Group
			foreach(ApplicationData ad in src.ApplicationDecompositionGroup.ApplicationDataGroup.ApplicationData)
			{
				if(!this.ApplicationDecompositionGroup.ApplicationDataGroup.Contains(ad.Guid))
				{
					this.ApplicationDecompositionGroup.ApplicationDataGroup.Add(ad);
				}
			}
			//merge the User Rl;es Group
			foreach(UserRole ur in src.ApplicationDecompositionGroup.RolesGroup.UserRolesGroup.Collection)
			{
				if(!this.ApplicationDecompositionGroup.RolesGroup.UserRolesGroup.Contains(ur.Guid))
				{
					this.ApplicationDecompositionGroup.RolesGroup.UserRolesGroup.Add(ur);
				}
				else
				{
					// For a user role present in both models, adds the source role's identities
					// that the existing role lacks, so the result is the union of both lists.
					// Service roles below follow the same rule.
					UserRole tmp = (UserRole) this.ApplicationDecompositionGroup.RolesGroup.UserRolesGroup.Get(ur.Guid);
					if(tmp!=null)
						foreach(Identity i in ur.Identities)
						{
							if(!tmp.Identities.Contains(i))
								tmp.Identities.Add(i);
						}
				}
			}
			//merge the Service Roles Group
			foreach(ServiceRole sr in src.ApplicationDecompositionGroup.RolesGroup.ServiceRolesGroup.Collection)
			{
				if(!this.ApplicationDecompositionGroup.RolesGroup.ServiceRolesGroup.Contains(sr.Guid))
				{
					this.ApplicationDecompositionGroup.RolesGroup.ServiceRolesGroup.Add(sr);
				}
				else
				{
					ServiceRole tmp = (ServiceRole) this.ApplicationDecompositionGroup.RolesGroup.ServiceRolesGroup.Get(sr.Guid);
					if(tmp!=null)
						foreach(Identity i in sr.Identities)
						{
							if(!tmp.Identities.Contains(i))
								tmp.Identities.Add(i);
						}
				}
			}
			//merge the Components
			foreach(Component c in src.ApplicationDecompositionGroup.ComponentsGroup.Components)
			{
				if(!this.ApplicationDecompositionGroup.ComponentsGroup.Contains(c.Guid))
				{
					this.ApplicationDecompositionGroup.ComponentsGroup.Add(c);
				}
				else
				{
					// An existing component receives the source component's objects it does not
					// yet hold, as tested by the list's Contains.
					Component tmp = (Component) this.ApplicationDecompositionGroup.ComponentsGroup.Get(c.Guid);
					if(tmp!=null)
						foreach(Object o in c.Objects)
						{
							if(!tmp.Objects.Contains(o))
								tmp.Objects.Add(o);
						}
				}
			}
			//merge the External Dependencies Group
			foreach(ExternalDependency ed in src.ApplicationDecompositionGroup.ExternalDependenciesGroup.ExternalDependencies)
			{
				if(!this.ApplicationDecompositionGroup.ExternalDependenciesGroup.Contains(ed.Guid))
				{
					this.ApplicationDecompositionGroup.ExternalDependenciesGroup.Add(ed);
				}
			}
			
			//merge the Application Use Cases Group
			foreach(ApplicationUseCase uc in src.ApplicationUseCasesGroup.ApplicationUseCases)
			{
				// Use cases are looked up here by passing their Guid, not by the role-and-CRUD
				// comparison of the group's Contains(ApplicationUseCase). An existing use case
				// gains the source's calls it lacks.
				if(!this.ApplicationUseCasesGroup.Contains(uc.Guid))
				{
					this.ApplicationUseCasesGroup.Add(uc);
				}
				else
				{
					ApplicationUseCase tmp = (ApplicationUseCase) this.ApplicationUseCasesGroup.Get(uc.Guid);
					if(tmp!=null)
						foreach(Call c in uc.Calls)
						{
							if(!tmp.Calls.Contains(c))
								tmp.Calls.Add(c);
						}
				}
			}
			//merge the Confidentiality Threat Group
			foreach(ConfidentialityThreat oc in src.Threats.ConfidentialityThreats.Collection)
			{
				// Threats are added only when their Guid is missing. An existing threat keeps its
				// own fields and mitigations, and the same holds for the availability and
				// integrity threats below.
				if(!this.Threats.ConfidentialityThreats.Contains(oc.Guid))
				{
					this.Threats.ConfidentialityThreats.Add(oc);
				}
			}
			//merge the Availability Threat Group
			foreach(AvailabilityThreat oa in src.Threats.AvailabilityThreats.Collection)
			{
				if(!this.Threats.AvailabilityThreats.Contains(oa.Guid))
				{
					this.Threats.AvailabilityThreats.Add(oa);
				}
			}
			//merge the Integrity Threat Group
			foreach(IntegrityThreat oi in src.Threats.IntegrityThreats.Collection)
			{
				if(!this.Threats.IntegrityThreats.Contains(oi.Guid))
				{
					this.Threats.IntegrityThreats.Add(oi);
				}
			}
			//merge the Relevancies Group
			foreach(Relevancy r in src.AttackPatternLibrary.Relevancies.Collection)
			{
				// Relevancies follow the same add-if-missing rule with no update of existing
				// entries.
				if(!this.AttackPatternLibrary.Relevancies.Contains(r.Guid))
				{
					this.AttackPatternLibrary.Relevancies.Add(r);
				}
			}
			//merge the Attack Group
			foreach(Attack a in src.AttackPatternLibrary.Attacks.Attacks)
			{
				if(!this.AttackPatternLibrary.Attacks.Contains(a.Guid))
				{
					this.AttackPatternLibrary.Attacks.Add(a);
				}
				else
				{
					// For an attack present in both models, vulnerabilities are merged by Guid and
					// new ones are appended. For a shared vulnerability, the source's Name,
					// Description and HowTo overwrite the existing values. Its mitigations are
					// then merged the same way, including IsCore.
					Attack tmp = (Attack) this.AttackPatternLibrary.Attacks.Get(a.Guid);

					if(tmp!=null)
					{
						//Merge the Vulnerabilities
						foreach(Vulnerability v1 in a.Vulnerabilities)
						{
							// Example: here V1 holds M1, and the source's V1 holds M1' and M2,
							// where M1' has M1's Guid. The result is V1 with the source's texts,
							// M1 updated from M1', and M2 appended.
							bool theSame =false;
							Vulnerability vtmp = null;
							foreach(Vulnerability v2 in tmp.Vulnerabilities)
							{
								if(v1.Guid==v2.Guid)
								{
									vtmp = v2;
									theSame=true;
									break;
								}
							}
							if(!theSame)
							{
								tmp.Vulnerabilities.Add(v1);
							}
							else
							{
								//copy from one to another
								vtmp.Name = v1.Name;
								vtmp.Description = v1.Description;
								vtmp.HowTo = v1.HowTo;
								//Merge the mitigations
								foreach(Mitigation m1 in v1.Mitigations)
								{
									bool theSameM = false;
									Mitigation mtmp = null;
									foreach(Mitigation m2 in vtmp.Mitigations)
									{
										if(m1.Guid == m2.Guid)
										{
											mtmp = m2;
											theSameM = true;
											break;
										}
									}
									if(!theSameM)
									{
										// New mitigations are added through the vulnerability's
										// own Add rather than directly to its Mitigations list.
										vtmp.Add(m1);
									}
									else
									{
										mtmp.Name = m1.Name;
										mtmp.Description = m1.Description;
										mtmp.HowTo = m1.HowTo;
										mtmp.IsCore = m1.IsCore;
									}
								}
							}
						}
					}
				}
			}
		}
		}
}
