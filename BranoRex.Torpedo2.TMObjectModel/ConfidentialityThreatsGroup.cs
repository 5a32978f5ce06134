/*
 * Gathers confidentiality threats in a fixed, non-editable node that takes only
 * ConfidentialityThreat children. ConfidentialityThreats hands out the same list as Collection,
 * and XmlArrayItem lets the serializer treat each element as a ConfidentialityThreat. A paste is
 * checked by IsOperationAllowed and then applied by PerformOperation, which renames the threat and
 * appends it. After loading, resolveGuids gives each threat the model so it can link its
 * references.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
    /// <summary>
    /// Fixed container of confidentiality threats. Only HaveChildren and pasting a ConfidentialityThreat are allowed on it.
    /// </summary>
    public class ConfidentialityThreatsGroup : TMObjectCollection
    {
        public ConfidentialityThreatsGroup()
        {
            this.Name = "Confidentiality Threats";
            this.TMNodeType = TMNodeType.NonEditable;
        }

        [XmlArrayItem(typeof(ConfidentialityThreat))]
        public IList ConfidentialityThreats
        {
            get { return this.Collection; }
        }

        public override Type myEditableChildrenType()
        {
            return typeof(ConfidentialityThreat);
        }

        public override bool resolveGuids(TMBaseObject tm)
        {
            // InvalidCastException is thrown if any element is not a ConfidentialityThreat. Each
            // child's result is ignored, and the method returns true regardless.
            foreach (ConfidentialityThreat o in Collection)
            {
                o.resolveGuids(tm);
            }
            return true;
        }

        public override string GetChildName()
        {
            return "Confidentiality Threat";
        }

        public override object NewChild()
        {
            return new ConfidentialityThreat();
        }

        public override bool IsOperationAllowed(EnumAllowedOperations oper, ThreatModel tm, TMBaseObject obj)
        {
            switch (oper)
            {
                case EnumAllowedOperations.HaveChildren: return true;
                case EnumAllowedOperations.Paste:
                    // Exact type equality is required, so subclasses fail. A null obj throws,
                    // because GetType is called on it.
                    if (obj.GetType() == this.myEditableChildrenType())
                        return true;
                    return false;
                default: return false;
            }
        }

        public override string ObjectsLocking(ThreatModel tm)
        {
            // The group has no lock list, and the result is null rather than "".
            return null;
        }

        /// <summary>
        /// Pastes only a ConfidentialityThreat, renamed through GetNewChildName. Anything else returns null.
        /// </summary>
        public override TMBaseObject PerformOperation(EnumAllowedOperations oper, TMBaseObject obj)
        {
            // Repeats the IsOperationAllowed type test, so only ConfidentialityThreat objects can
            // enter the list even when that check is skipped.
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
