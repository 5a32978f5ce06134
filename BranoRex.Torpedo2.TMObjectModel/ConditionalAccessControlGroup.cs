using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
    /// <summary>
    /// Fixed container node for conditional access rules. It may hold children, but it can never be
    /// copied, cut, deleted, moved or pasted.
    /// </summary>
    public class ConditionalAccessControlGroup : TMObjectModel.TMObjectCollection
    {
        public ConditionalAccessControlGroup()
        {
            this.Name = "Conditional Access Control Group";
            this.TMNodeType = TMObjectModel.TMNodeType.NonEditable;
        }

        [XmlArrayItem(typeof(ConditionalAccessControl))]
        public System.Collections.IList ConditionalAccessControls
        {
            get { return this.Collection; }
        }

        public override System.Type myEditableChildrenType()
        {
            return typeof(ConditionalAccessControl);
        }

        public override bool resolveGuids(TMObjectModel.TMBaseObject tm)
        {
            return true;
        }

        public override string GetChildName()
        {
            return "Conditional Access Control";
        }

        public override object NewChild()
        {
            return new ConditionalAccessControl();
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
                case EnumAllowedOperations.Paste: return false;
                default: return false;
            }
        }

        public override string ObjectsLocking(TMObjectModel.ThreatModel tm)
        {
            return null;
        }

        /// <summary>
        /// Reports whether another rule in the group matches cac. A match needs the same role,
        /// condition and conditional access, plus all four CRUD flags equal.
        /// Comparing the Guid strings skips cac itself, so an item already in the group does not
        /// match against itself. An empty group gives false.
        /// </summary>
        public bool Contains(ConditionalAccessControl cac)
        {
            foreach (ConditionalAccessControl c in Collection)
            {
                if (c.Role == cac.Role && (c.Create == cac.Create && c.Read == cac.Read && c.Update == cac.Update && c.Delete == cac.Delete) &&
                    c.Condition == cac.Condition && c.ConditionalAccess == cac.ConditionalAccess && c.Guid.ToString() != cac.Guid.ToString())
                {
                    return true;
                }
            }
            return false;
        }
    }
}
