using System;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Text;
using Torpedo = BranoRex.Torpedo2.TMObjectModel;

namespace BranoRex.Torpedo2.TMObjectModel
{
    ///<summary>
    /// TorpedoCommon::ApplicationUseCase - Server side object to hold an application logical process description (use case).
    ///</summary>
    [Serializable()]
    public class ApplicationUseCase : TMObjectCollection
    {
        /// <summary>
        /// Each guid list is a separate buffer beside its object list. Objects are what the program
        /// edits; guids are what is serialized and what resolveGuids reads after a load.
        /// </summary>
        private ArrayList arRoles;
        private ArrayList arRolesGuids;
        private ArrayList arBusObjs;
        private ArrayList arBusObjsGuids;
        private ApplicationData appData;
        private Guid appDataGuid;
        private string mDescription = "";
        private bool blnCreate = false;
        private bool blnRead = false;
        private bool blnUpdate = false;
        private bool blnDelete = false;

        #region [Public Methods]
        /// <summary>
        /// All lists start empty and are never null.
        /// </summary>
        public ApplicationUseCase()
        {
            arRoles = new ArrayList();
            arRolesGuids = new ArrayList();
            arBusObjs = new ArrayList();
            arBusObjsGuids = new ArrayList();
        }

        ///<summary>
        /// Description - Description of use case. Read and Write.
        ///</summary>
        public string Description
        {
            get
            {
                return mDescription;
            }
            set
            {
                mDescription = value;
            }
        }

        ///<summary>
        /// Create - Create attribute of actor for this use case. Read and Write.
        ///</summary>
        public bool Create
        {
            get
            {
                return blnCreate;
            }
            set
            {
                blnCreate = value;
            }
        }

        ///<summary>
        /// Read - Read attribute of actor for this use case. Read and Write.
        ///</summary>
        public bool Read
        {
            get
            {
                return blnRead;
            }
            set
            {
                blnRead = value;
            }
        }

        ///<summary>
        /// Update - Update attribute of actor for this use case. Read and Write.
        ///</summary>
        public bool Update
        {
            get
            {
                return blnUpdate;
            }
            set
            {
                blnUpdate = value;
            }
        }

        ///<summary>
        /// Delete - Delete attribute of actor for this use case. Read and Write.
        ///</summary>
        public bool Delete
        {
            get
            {
                return blnDelete;
            }
            set
            {
                blnDelete = value;
            }
        }

        ///<summary>
        /// Guids of roles that can call this use case. For serialization purposes only. Read and Write.
        ///</summary>
        [XmlArrayItem(typeof(Guid))]
        public IList RoleGuids
        {
            get
            {
                // The list is rebuilt from arRoles on every read. If this runs after a load but
                // before resolveGuids, arRoles is still empty, so the loaded guids are wiped.
                // Duplicate roles yield one guid.
                arRolesGuids.Clear();
                foreach (TMBaseObject o in arRoles)
                    if (!arRolesGuids.Contains(o.Guid))     arRolesGuids.Add(o.Guid);

                return arRolesGuids;
            }
        }

        ///<summary>
        /// A use case contains calls. Read only.
        ///</summary>
        [XmlArrayItem(typeof(Call))]
        public IList Calls
        {
            get
            {
               return (this.Collection);
            }
        }

        ///<summary>
        /// List of roles that can call this use case. For internal use only. Read and Write.
        ///</summary>
        [XmlIgnore()]
        public IList Roles
        {
            get
            {
                return arRoles;
            }
            // Elements are copied into the existing list. A null value throws. Assigning Roles to
            // itself clears it, because the source is emptied before the loop.
            set
            {
                arRoles.Clear();
                foreach (object o in value)
                    arRoles.Add(o);
            }
        }

        ///<summary>
        /// Guid of the application data that this use case accesses. For serialization purposes only. Read and Write.
        ///</summary>
        public Guid ApplicationDataGuid
        {
            // Reports the linked object's guid, not the stored appDataGuid. It is empty when no
            // data is linked. The value set here is only read by resolveGuids.
            get
            {
                if (appData == null)    return Guid.Empty;
                return appData.Guid;
            }
            set
            {
                appDataGuid = value;
            }
        }

        ///<summary>
        /// The application data this use case accesses. For internal use only. Read and Write.
        ///</summary>
        [XmlIgnore()]
        public ApplicationData ApplicationData
        {
            get
            {
                return appData;
            }
            set
            {
                appData = value;
            }
        }

        ///<summary>
        /// Guids of business objectives that this use case is a part of. For serialization purposes only. Read and Write.
        ///</summary>
        [XmlArrayItem(typeof(Guid))]
        public IList BusinessObjectiveGuids
        {
            get
            {
                arBusObjsGuids.Clear();
                foreach (TMBaseObject o in arBusObjs)
                    if (!arBusObjsGuids.Contains(o.Guid))   arBusObjsGuids.Add(o.Guid);
                
                return arBusObjsGuids;
            }
        }

        ///<summary>
        /// List of business objectives that this use case is a part of. For internal use only. Read and Write.
        ///</summary>
        [XmlIgnore()]
        public IList BusinessObjectives
        {
            get
            {
                return arBusObjs;
            }
            set
            {
                arBusObjs.Clear();
                foreach (object o in value)
                    arBusObjs.Add(o);
            }
        }

        public override Type myEditableChildrenType()
        {
            return typeof(Call);
        }

        /// <summary>
        /// Returns false if any role, application-data or objective guid was not found. It still
        /// resolves everything it can and always processes every call. Found objects are appended,
        /// not replaced.
        /// </summary>
        public override bool resolveGuids(TMBaseObject tm)
        {
            TMObjectCollection userRoles = ((ThreatModel)tm).ApplicationDecompositionGroup.RolesGroup.UserRolesGroup;
            TMObjectCollection serviceRoles = ((ThreatModel)tm).ApplicationDecompositionGroup.RolesGroup.ServiceRolesGroup;
            TMBaseObject tmBase;
            ArrayList ar = new ArrayList();

            // Find Roles.
            foreach (Guid guid in arRolesGuids)
            {
                // User roles are searched before service roles. A guid found in neither is
                // recorded as unresolved.
                tmBase = userRoles.Get(guid);
                if (tmBase != null)
                    arRoles.Add(tmBase);
                else
                {
                    tmBase = serviceRoles.Get(guid);
                    if (tmBase != null)
                        arRoles.Add(tmBase);
                    else
                        ar.Add(guid);
                }
            }

            // Find Application Data.
            tmBase = ((ThreatModel)tm).ApplicationDecompositionGroup.ApplicationDataGroup.Get(appDataGuid);
            if (tmBase != null)
                appData = (ApplicationData)tmBase;
            else
                ar.Add(appDataGuid);

            // Find Business Objectives.
            foreach (Guid guid in arBusObjsGuids)
            {
                tmBase = ((ThreatModel)tm).BusinessObjectivesGroup.Get(guid);
                if (tmBase != null)
                    arBusObjs.Add(tmBase);
                else
                    ar.Add(guid);
            }

            // Iterate through calls and resolve their Guids.
            foreach (Call c in Collection)
                c.resolveGuids(tm);

            // Iterate through calls and try to resolve caller Guids.
            foreach (Call c in Collection)
            {
                // Cleared first so repeated resolution does not accumulate entries.
                c.arGetRolesCalls.Clear();
                c.resolveCallGuids(this);
                c.ResolveRole((ThreatModel)tm);
            }

            if (ar.Count > 0)   return false;
            return true;
        }

        public override bool IsOperationAllowed(EnumAllowedOperations oper, ThreatModel tm, TMBaseObject obj)
        {
            switch (oper)
            {
                case EnumAllowedOperations.Copy:
                    return true;
                case EnumAllowedOperations.Cut:
                // Cut and Delete share one check, since both remove the use case from its place.
                case EnumAllowedOperations.Delete:
                    return CheckDelete(tm);
                case EnumAllowedOperations.HaveChildren:
                    return true;
                case EnumAllowedOperations.Move:
                    return true;
                case EnumAllowedOperations.Paste:
                    // Only calls may be pasted. Any value not listed is refused.
                    if (obj is Call)
                        return true;
                    return false;
            }
            return false;
        }

        public override string GetChildName()
        {
            return "Call";
        }

        public override object NewChild()
        {
            return new Call();
        }
        #endregion

        #region [Private Methods]
        /// <summary>
        /// Any single call that refuses deletion blocks the whole use case. A use case with no
        /// calls can always be deleted.
        /// </summary>
        private bool CheckDelete(ThreatModel tm)
        {
            foreach (Call c in Calls)
            {
                if (c.IsOperationAllowed(EnumAllowedOperations.Delete, tm, null) == false)
                {
                    // Its the last call of an actor in TM.
                    return false;
                }
            }
            return true;
        }

        ///<summary>
        /// Clone this object.
        ///</summary>
        ///
        ///<returns>
        /// Clone of this object.
        ///</returns>
        public override TMBaseObject Clone()
        {
            ApplicationUseCase auc = new ApplicationUseCase();

            // Data, objectives and roles are shared references to the same objects. Only the calls
            // are cloned one by one.
            auc.ApplicationData = this.ApplicationData;

            foreach (BusinessObjective bo in this.BusinessObjectives)
                auc.BusinessObjectives.Add(bo);

            foreach (TMBaseObject o in Collection)
                auc.Add(o.Clone());

            auc.Create = this.Create;
            auc.Delete = this.Delete;
            auc.Description = this.Description;
            auc.Name = this.Name;
            auc.Read = this.Read;

            foreach (Role r in this.Roles)
                auc.Roles.Add(r);

            auc.Update = this.Update;

            return auc;
        }

        public override TMBaseObject PerformOperation(EnumAllowedOperations oper, TMBaseObject obj)
        {
            if (oper == EnumAllowedOperations.Paste)
            {
                // Exact type match, so a subclass of Call is rejected. A null obj throws here. The
                // child is renamed before it is added.
                if (obj.GetType() == this.myEditableChildrenType())
                {
                    obj.Name = GetNewChildName(obj);
                    this.Add(obj);
                    return obj;
                }
            }
            return null;
        }

        /// <summary>
        /// Concatenates each call's report. It is the empty string when no call reports anything.
        /// </summary>
        public override string ObjectsLocking(ThreatModel tm)
        {
            StringBuilder sb = new StringBuilder();
            // Collect the locking objects reported by every call in this use case
            foreach (Call o in Calls)
            {
                if (o.ObjectsLocking(tm) != "")
                {
                    sb.Append(o.ObjectsLocking(tm));
                }
            }
            return sb.ToString();
        }
        #endregion
    }
}
