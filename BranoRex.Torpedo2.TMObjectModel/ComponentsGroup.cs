/*
 * Holds the threat model's Component objects as one non-editable tree node, and exposes them to
 * XML serialization through the Components list. resolveGuids hands the ThreatModel down to each
 * component so each can relink its own references. The only edit that changes the group is pasting
 * an object whose runtime type is exactly Component, which PerformOperation renames and appends.
 * Copy, cut, delete and move of the group itself are refused.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
    public class ComponentsGroup : TMObjectModel.TMObjectCollection
    {
        public ComponentsGroup()
        {
            this.Name = "Components";
            this.TMNodeType = TMObjectModel.TMNodeType.NonEditable;
        }

        /// <summary>
        /// XmlArrayItem makes XmlSerializer read and write each entry as a Component element; with
        /// only a getter, deserialization fills the list that Collection returns.
        /// </summary>
        [XmlArrayItem(typeof(Component))]
        public System.Collections.IList Components
        {
            get { return this.Collection; }
        }

        public override System.Type myEditableChildrenType()
        {
            return typeof(Component);
        }

        public override bool resolveGuids(TMObjectModel.TMBaseObject tm)
        {
            // Each entry is cast to Component, so any other object in Collection throws
            // InvalidCastException; per-child results are ignored and true is always returned.
            foreach (Component c in Collection)
            {
                c.resolveGuids(tm);
            }
            return true;
        }

        public override string GetChildName()
        {
            return "Component";
        }

        public override object NewChild()
        {
            return new Component();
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
                    // Compares exact runtime types, so an object of a class derived from Component
                    // is refused.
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
            if (oper == EnumAllowedOperations.Paste)
            {
                if (obj.GetType() == this.myEditableChildrenType())
                {
                    // The name is set before Add; any other operation or type falls through to
                    // return null and leaves Collection unchanged.
                    obj.Name = GetNewChildName(obj);
                    this.Collection.Add(obj);
                    return obj;
                }
            }
            return null;
        }
    }
}
