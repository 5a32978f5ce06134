/*
 * Models an external dependency as a node in the threat model tree: a name, description, type
 * string, ID string and datastore flag, all plain settable values with no children and no Guid
 * links to rebuild after loading. Both the delete check and the locking report walk every call of
 * every application use case in the model and compare that call's Caller and Component with this
 * instance using ==. Deletion is refused while any call still points at it, and ObjectsLocking
 * lists those same calls by name.
 */
using System;
using System.Xml.Serialization;
using System.Text;
using Torpedo = BranoRex.Torpedo2.TMObjectModel;

namespace BranoRex.Torpedo2.TMObjectModel
{
    ///<summary>
    /// TorpedoCommon::ExternalDependency - Server side object to hold an external dependency.
    ///</summary>
    [Serializable()]
    public class ExternalDependency: TMBaseObject
    {
        private string mMSAppsID = "";
        private string mType = "";
        private string mDesc = "";
        private bool blnDataStore = false;

        #region [Public Methods]
        public ExternalDependency()
        {
			// New instances start with a default name and as an editable node; Clone then
			// overwrites both with the source's values.
			Name = "External Dependency";
			this.TMNodeType = Torpedo.TMNodeType.Editable;
        }

        ///<summary>
        /// IsDatastore - Flag if this external dependency is a datastore.
        ///</summary>
        public bool IsDatastore
        {
            get
            {
                return blnDataStore;
            }
            set
            {
                blnDataStore = value;
            }
        }

        ///<summary>
        /// MSAppsID - MSApps ID of external dependency. Must be unique for it to be useful in calls. Read and Write.
        ///</summary>
        public string MSAppsID
        {
            get
            {
                return mMSAppsID;
            }
            set
            {
                mMSAppsID = value;
            }
        }

        ///<summary>
        /// Description - Description of an external dependency. Read and Write.
        ///</summary>
        public string Description
        {
            get
            {
                return mDesc;
            }
            set
            {
                mDesc = value;
            }
        }

        ///<summary>
        /// Type - Type of external dependency. Read and Write.
        ///</summary>
        public string Type
        {
            get
            {
                return mType;
            }
            set
            {
                mType = value;
            }
        }

        public override Type myEditableChildrenType()
        {
            return null;
        }

        /// <summary>
        /// Always succeeds, because this object holds no stored Guids that need matching to model
        /// objects.
        /// </summary>
        public override bool resolveGuids(TMBaseObject tm)
        {
            return true;
        }

        public override bool IsOperationAllowed(EnumAllowedOperations oper, ThreatModel tm, TMBaseObject obj)
        {
        
            // Copy and Move are allowed. Cut, Paste and HaveChildren are refused, as is any value
            // not listed here.
            switch (oper)
            {
                case EnumAllowedOperations.Copy:
                    return true;
                case EnumAllowedOperations.Cut:
                    return false;
                case EnumAllowedOperations.Delete:
                    // Returns false at the first call whose Caller or Component is this object.
                    // With no use cases or no calls, it falls through to true. Only this branch
                    // reads tm, so tm must be non-null for Delete.
                    foreach (ApplicationUseCase auc in tm.ApplicationUseCasesGroup.ApplicationUseCases)
                    {
                        foreach( Call c in auc.Calls)
                        {
                            if (c.Caller == this) {
                                return false;
                            }
                            if (c.Component == this) {
                                return false;
                            }
                        }
                    }
                    return true;
                case EnumAllowedOperations.HaveChildren:
                    return false;
                case EnumAllowedOperations.Move:
                    return true;
                case EnumAllowedOperations.Paste:
                    return false;
            }
            return false;
        }
        #endregion
        
        #region [Private Methods]
        ///<summary>
        /// Clone this object.
        ///</summary>
        ///
        ///<returns>
        /// Clone of this object.
        ///</returns>
        public override TMBaseObject Clone()
        {
            // Only scalar values are copied. The new object is referenced by no call, so its
            // delete check passes until a call is pointed at it.
            ExternalDependency ed = new ExternalDependency();

            ed.Description = this.Description;
            ed.IsDatastore = this.IsDatastore;
            ed.MSAppsID = this.MSAppsID;
            ed.Name = this.Name;
            ed.TMNodeType = this.TMNodeType;
            ed.Type = this.Type;

            return ed;
        }
        #endregion

        public override string ObjectsLocking(ThreatModel tm)
        {
            StringBuilder sb = new StringBuilder();

            foreach (Torpedo.ApplicationUseCase auc in tm.ApplicationUseCasesGroup.ApplicationUseCases)
            {
                               
                foreach (Torpedo.Call c in auc.Calls)
                {
                    // A call that names this object as both caller and component is still listed
                    // once, because the two tests only set one flag.
                    bool fDidAppend=false;
                    if (c.Caller == this)
                    {
                        fDidAppend=true;
                    }
                    if (c.Component == this)
                    {
                        fDidAppend=true;
                    }
                    if (fDidAppend)
                    {
                        // Each match adds a line such as "Call: Login" ending in CRLF. No matches
                        // give an empty string, which ApplicationUseCase.ObjectsLocking skips when
                        // it gathers results from its calls.
                        sb.Append("Call: ");
                        sb.Append(c.Name);
                        sb.Append("\r\n");
                    }

                }
            }

            return sb.ToString();
        }
    }
}
