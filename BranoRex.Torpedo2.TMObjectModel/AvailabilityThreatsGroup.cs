/*
 * Collects availability threats in a fixed, non-editable node whose only accepted children are
 * AvailabilityThreat objects. AvailabilityThreats is the same list as Collection, and XmlArrayItem
 * maps each serialized element to AvailabilityThreat. Changes run through IsOperationAllowed first
 * and PerformOperation second, the latter renaming a pasted threat before appending it.
 * resolveGuids walks the threats after a load and hands each one the model.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
    /// <summary>
    /// Fixed container of availability threats. Only HaveChildren and pasting a AvailabilityThreat are allowed on it.
    /// </summary>
    public class AvailabilityThreatsGroup : TMObjectCollection
    {
        public AvailabilityThreatsGroup()
        {
            this.Name = "Availability Threats";
            this.TMNodeType = TMNodeType.NonEditable;
        }

        [XmlArrayItem(typeof(AvailabilityThreat))]
        public IList AvailabilityThreats
        {
            get { return this.Collection; }
        }

        public override Type myEditableChildrenType()
        {
            return typeof(AvailabilityThreat);
        }

        public override bool resolveGuids(TMBaseObject tm)
        {
            // A non-AvailabilityThreat element makes the foreach cast throw InvalidCastException.
            // Child results are discarded and true is always returned.
            foreach (AvailabilityThreat o in Collection)
            {
                o.resolveGuids(tm);
            }
            return true;
        }

        public override string GetChildName()
        {
            return "Availability Threat";
        }

        public override object NewChild()
        {
            return new AvailabilityThreat();
        }

        public override bool IsOperationAllowed(EnumAllowedOperations oper, ThreatModel tm, TMBaseObject obj)
        {
            switch (oper)
            {
                case EnumAllowedOperations.HaveChildren: return true;
                case EnumAllowedOperations.Paste:
                    // The comparison is by exact type, so a subclass of AvailabilityThreat is
                    // rejected. obj must not be null, since GetType is called on it.
                    if (obj.GetType() == this.myEditableChildrenType())
                        return true;
                    return false;
                default: return false;
            }
        }

        public override string ObjectsLocking(ThreatModel tm)
        {
            // No lock list exists for the group; null is returned, not an empty string.
            return null;
        }

        /// <summary>
        /// Pastes only a AvailabilityThreat, renamed through GetNewChildName. Anything else returns null.
        /// </summary>
        public override TMBaseObject PerformOperation(EnumAllowedOperations oper, TMBaseObject obj)
        {
            // The type test from IsOperationAllowed is repeated here, so skipping that check
            // cannot slip another type into the list.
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
