/*
 * Records which create, read, update and delete effects apply to one ApplicationData item, as an
 * editable leaf node that can only be deleted. The link is written to XML as ApplicationDataGuid,
 * while the object reference itself is excluded. After loading, the setter has only stored the raw
 * Guid, so resolveGuids must then be called with the ThreatModel to find the matching item in its
 * application data group. Until that link exists, the getter reports Guid.Empty.
 */
using System;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
    public class DataEffect : TMObjectModel.TMBaseObject
    {
        /// <summary>
        /// Guid read from XML, kept only until resolveGuids matches it; the ApplicationDataGuid
        /// getter never returns it.
        /// </summary>
        private Guid mAppDataGuid;
        private ApplicationData mAppData = null;

        public DataEffect()
        {
            this.Name = "Data Effect";
            this.TMNodeType = TMObjectModel.TMNodeType.Editable;
        }

        bool blnCreate = false;
        bool blnRead = false;
        bool blnUpdate = false;
        bool blnDelete = false;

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
        [XmlIgnore]
		public ApplicationData ApplicationData
        {
            get
            {
                return mAppData;
            }
            set
            {
                mAppData = value;
            }
        }
        
        /// <summary>
        /// Get and set touch different state: set stores mAppDataGuid for later linking, get
        /// derives the Guid from the linked object. So after a set on a fresh object, a get still
        /// returns Guid.Empty until resolveGuids has run.
        /// </summary>
        public Guid ApplicationDataGuid
        {
            get
            {
                if (mAppData == null)
                    return System.Guid.Empty;
                return mAppData.Guid;
            }
            set
            {
                mAppDataGuid = value;
            }
        }

        public override System.Type myEditableChildrenType()
        {
            return null;
        }

        public override bool resolveGuids(TMObjectModel.TMBaseObject tm)
        {
            // tm must be a ThreatModel or the cast throws. The first item whose Guid equals the
            // stored one wins; if none matches, mAppData keeps its earlier value and true is still
            // returned.
            foreach (ApplicationData ad in ((ThreatModel)tm).ApplicationDecompositionGroup.ApplicationDataGroup.Collection)
            {
                if (ad.Guid == mAppDataGuid)
                {
                    mAppData = ad;
                    break;
                }
            }
            return true;
        }

        public override bool IsOperationAllowed(EnumAllowedOperations oper, TMObjectModel.ThreatModel tm, TMObjectModel.TMBaseObject obj)
        {
            switch (oper)
            {
                case EnumAllowedOperations.Copy: return false;
                case EnumAllowedOperations.Cut: return false;
                case EnumAllowedOperations.Delete: return true; 
                case EnumAllowedOperations.HaveChildren: return false;
                case EnumAllowedOperations.Move: return false;
                case EnumAllowedOperations.Paste: return false;
                default: return false;
            }
        }

        public override TMBaseObject Clone()
        {
            DataEffect d = new DataEffect();

            // Shares the same ApplicationData object rather than copying it. mAppDataGuid is left
            // unset, yet the clone still serializes the right Guid because the getter derives it
            // from this reference.
            d.ApplicationData = this.ApplicationData;
            d.Create = this.Create;
            d.Delete = this.Delete;
            d.Name = this.Name;
            d.Read = this.Read;
            d.Update = this.Update;

            return d;
        }

        public override string ObjectsLocking(TMObjectModel.ThreatModel tm)
        {
            return null;
        }

    }
}
