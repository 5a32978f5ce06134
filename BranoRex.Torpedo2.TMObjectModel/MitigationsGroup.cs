/*
 * Holds Mitigation objects, displayed as countermeasures, as one non-editable node in the threat
 * model tree. XML serialization goes through the Mitigations list, whose entries are written as
 * Mitigation elements. Paste is the only operation that changes the group. IsOperationAllowed
 * permits it only for an object whose runtime type is exactly Mitigation, and PerformOperation
 * then renames that object through GetNewChildName and appends it. Copy, cut, delete and move of
 * the group itself are refused.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
    public class MitigationsGroup : TMObjectModel.TMObjectCollection
    {
        public MitigationsGroup()
        {
            this.Name = "Countermeasures";
            this.TMNodeType = TMObjectModel.TMNodeType.NonEditable;
        }

        /// <summary>
        /// With only a getter, XmlSerializer fills the list returned by Collection when reading.
        /// </summary>
        [XmlArrayItem(typeof(Mitigation))]
        public System.Collections.IList Mitigations
        {
            get { return this.Collection; }
        }

        public override string GetChildName()
        {
            return "Countermeasure";
        }

        public override System.Type myEditableChildrenType()
        {
            return typeof(Mitigation);
        }

        public override object NewChild()
        {
            // Only creates the Mitigation; nothing here adds it to Collection.
            return new Mitigation();
        }

        /// <summary>
        /// Does no relinking and always reports success.
        /// </summary>
        public override bool resolveGuids(TMObjectModel.TMBaseObject tm)
        {
            return true;
        }

        public override bool IsOperationAllowed(EnumAllowedOperations oper, TMObjectModel.ThreatModel tm, TMObjectModel.TMBaseObject obj)
        {
            switch (oper)
            {
                case EnumAllowedOperations.Copy: return false;
                case EnumAllowedOperations.Cut: return false;
                case EnumAllowedOperations.Delete: return false;
                case EnumAllowedOperations.HaveChildren: return true;
                case EnumAllowedOperations.Move: return false;
                case EnumAllowedOperations.Paste:
                    // GetType is compared for equality, so an object of a class derived from
                    // Mitigation is turned down.
                    if (obj.GetType() == this.myEditableChildrenType())
                        return true;
                    return false;
                default: return false;
            }
        }

        public override string ObjectsLocking(TMObjectModel.ThreatModel tm)
        {
            return null;
        }

        public override TMObjectModel.TMBaseObject PerformOperation(EnumAllowedOperations oper, TMObjectModel.TMBaseObject obj)
        {
            // The type check is repeated here, so a call made without IsOperationAllowed still
            // adds nothing of the wrong type; every other case returns null and leaves Collection
            // unchanged.
            if (oper == EnumAllowedOperations.Paste)
            {
                if (obj.GetType() == this.myEditableChildrenType())
                {
                    obj.Name = GetNewChildName(obj);
                    this.Collection.Add(obj);
                    return obj;
                }
            }
            return null;
        }
    }
}
