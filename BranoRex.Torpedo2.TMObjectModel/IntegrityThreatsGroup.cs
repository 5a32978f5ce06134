/*
 * Keeps integrity threats in a fixed, non-editable node whose only child type is IntegrityThreat.
 * IntegrityThreats is the same list as Collection, and XmlArrayItem maps each serialized element
 * to IntegrityThreat. Pasting is allowed by IsOperationAllowed and done by PerformOperation, which
 * renames the threat and appends it. resolveGuids gives each threat the model after loading.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
    /// <summary>
    /// Fixed container of integrity threats. Only HaveChildren and pasting a IntegrityThreat are allowed on it.
    /// </summary>
    public class IntegrityThreatsGroup : TMObjectCollection
    {
        public IntegrityThreatsGroup()
        {
            this.Name = "Integrity Threats";
            this.TMNodeType = TMNodeType.NonEditable;
        }

        [XmlArrayItem(typeof(IntegrityThreat))]
        public IList IntegrityThreats
        {
            get { return this.Collection; }
        }

        public override Type myEditableChildrenType()
        {
            return typeof(IntegrityThreat);
        }

        public override bool resolveGuids(TMBaseObject tm)
        {
            // Elements must be IntegrityThreat, or the cast throws InvalidCastException. Child
            // results are not combined, and true is always returned.
            foreach (IntegrityThreat o in Collection)
            {
                o.resolveGuids(tm);
            }
            return true;
        }

        public override string GetChildName()
        {
            return "Integrity Threat";
        }

        public override object NewChild()
        {
            return new IntegrityThreat();
        }

        public override bool IsOperationAllowed(EnumAllowedOperations oper, ThreatModel tm, TMBaseObject obj)
        {
            switch (oper)
            {
                case EnumAllowedOperations.HaveChildren: return true;
                case EnumAllowedOperations.Paste:
                    // The type must match IntegrityThreat exactly; subclasses are refused. obj
                    // must be non-null, because GetType is called on it.
                    if (obj.GetType() == this.myEditableChildrenType())
                        return true;
                    return false;
                default: return false;
            }
        }

        public override string ObjectsLocking(ThreatModel tm)
        {
            // The group builds no lock list and returns null, not an empty string.
            return null;
        }

        /// <summary>
        /// Pastes only a IntegrityThreat, renamed through GetNewChildName. Anything else returns null.
        /// </summary>
        public override TMBaseObject PerformOperation(EnumAllowedOperations oper, TMBaseObject obj)
        {
            // The same exact-type test as IsOperationAllowed keeps any other type out of the list,
            // even when that check is bypassed.
            if (oper == EnumAllowedOperations.Paste && obj.GetType() == this.myEditableChildrenType())
            {
                obj.Name = GetNewChildName(obj);
                this.Collection.Add(obj);
                return obj;
            }
            return null;
        }
    }
}
