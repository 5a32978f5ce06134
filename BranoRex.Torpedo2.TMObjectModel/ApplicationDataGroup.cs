/*
 * Holds the model's application data items in a fixed, non-editable tree node whose only children
 * are ApplicationData objects. The ApplicationData property returns the same list as Collection,
 * and its XmlArrayItem attribute makes the serializer read and write each element as
 * ApplicationData. Editing takes two steps: IsOperationAllowed is asked first, then
 * PerformOperation adds the pasted item. After loading, resolveGuids hands the model down to each
 * item.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
    /// <summary>
    /// Fixed container of the application's data. Only HaveChildren and pasting a ApplicationData are allowed on it.
    /// </summary>
    public class ApplicationDataGroup : TMObjectCollection
    {
        public ApplicationDataGroup()
        {
            this.Name = "Application Data";
            this.TMNodeType = TMNodeType.NonEditable;
        }

        [XmlArrayItem(typeof(ApplicationData))]
        public IList ApplicationData
        {
            get { return this.Collection; }
        }

        public override Type myEditableChildrenType()
        {
            return typeof(ApplicationData);
        }

        public override bool resolveGuids(TMBaseObject tm)
        {
            // Each child's result is dropped and true is returned regardless, so a child that
            // fails to link does not show here. The foreach cast throws InvalidCastException if
            // the list holds anything other than ApplicationData.
            foreach (ApplicationData o in Collection)
            {
                o.resolveGuids(tm);
            }
            return true;
        }

        public override string GetChildName()
        {
            return "Application Data";
        }

        public override object NewChild()
        {
            return new ApplicationData();
        }

        public override bool IsOperationAllowed(EnumAllowedOperations oper, ThreatModel tm, TMBaseObject obj)
        {
            switch (oper)
            {
                case EnumAllowedOperations.HaveChildren: return true;
                case EnumAllowedOperations.Paste:
                    // The type must match exactly, so a subclass of ApplicationData is refused.
                    // obj must not be null here, because GetType is called on it.
                    if (obj.GetType() == this.myEditableChildrenType())
                        return true;
                    return false;
                default: return false;
            }
        }

        public override string ObjectsLocking(ThreatModel tm)
        {
            // No lock list is built for the group; the result is null, not an empty string.
            return null;
        }

        /// <summary>
        /// Pastes only a ApplicationData, renamed through GetNewChildName. Anything else returns null.
        /// </summary>
        public override TMBaseObject PerformOperation(EnumAllowedOperations oper, TMBaseObject obj)
        {
            // The exact-type test is repeated, so a caller that skips IsOperationAllowed still
            // cannot add a foreign object.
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
