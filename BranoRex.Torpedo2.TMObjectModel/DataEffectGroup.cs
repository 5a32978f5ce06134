/*
 * Groups DataEffect objects under a non-editable node that permits no copy, cut, delete, move or
 * paste, and only reports that it can have children. resolveGuids passes the ThreatModel to each
 * effect so each relinks its ApplicationData. Clone builds a new group from clones of the members.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
    public class DataEffectGroup : TMObjectModel.TMObjectCollection
    {
        public DataEffectGroup()
        {
            this.Name = "Data Effects";
            this.TMNodeType = TMObjectModel.TMNodeType.NonEditable;
        }

        [XmlArrayItem(typeof(DataEffect))]
        public System.Collections.IList DataEffects
        {
            get { return this.Collection; }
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

        public override string GetChildName()
        {
            return "Data Effect";
        }

        public override System.Type myEditableChildrenType()
        {
            return typeof(DataEffect);
        }

        public override object NewChild()
        {
            return new DataEffect();
        }

        public override bool resolveGuids(TMObjectModel.TMBaseObject tm)
        {
            // Each entry is cast to DataEffect; child results are ignored and true is always
            // returned.
            foreach (DataEffect de in Collection)
            {
                de.resolveGuids(tm);
            }
            return true;
        }

        public override TMBaseObject Clone()
        {
            DataEffectGroup d = new DataEffectGroup();

            // Members are cloned one by one, so the new group holds separate DataEffect objects,
            // though each still shares its ApplicationData with the original.
            foreach (TMBaseObject de in Collection)
            {
                d.Add(de.Clone());
            }
            // Name is copied after the constructor has set the default, so a renamed group keeps
            // its name.
            d.Name = Name;
            return d;
        }

        public override string ObjectsLocking(TMObjectModel.ThreatModel tm)
        {
            return null;
        }
    }
}
