/*
 * Keeps the user roles as the ordered children of a TMObjectCollection and saves them through the
 * UserRoles list, whose item type tells the XML serializer to write and read UserRole elements.
 * New roles come in by pasting. IsOperationAllowed answers whether a paste fits, and
 * PerformOperation then adds the object under a name made unique by GetNewChildName.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
    /// <summary>
    /// Fixed container of user roles. Only HaveChildren and pasting a UserRole are allowed on it.
    /// </summary>
    public class UserRolesGroup : TMObjectCollection
    {
        public UserRolesGroup()
        {
            this.Name = "User Roles";
            this.TMNodeType = TMNodeType.NonEditable;
        }

        /// <summary>
        /// UserRoles hands out Collection itself and has no setter, so when XmlSerializer reads the
        /// file it adds the roles to that same list.
        /// </summary>
        [XmlArrayItem(typeof(UserRole))]
        public IList UserRoles
        {
            get { return this.Collection; }
        }

        public override Type myEditableChildrenType()
        {
            return typeof(UserRole);
        }

        public override bool resolveGuids(TMBaseObject tm)
        {
            // The result of each role's resolveGuids is dropped, and the group reports true in
            // every case.
            foreach (UserRole o in Collection)
            {
                o.resolveGuids(tm);
            }
            return true;
        }

        public override string GetChildName()
        {
            return "User Role";
        }

        public override object NewChild()
        {
            return new UserRole();
        }

        public override bool IsOperationAllowed(EnumAllowedOperations oper, ThreatModel tm, TMBaseObject obj)
        {
            switch (oper)
            {
                case EnumAllowedOperations.HaveChildren: return true;
                case EnumAllowedOperations.Paste:
                    // The type must match exactly, because GetType is compared with typeof, so an
                    // object of a subclass of UserRole is refused too.
                    if (obj.GetType() == this.myEditableChildrenType())
                        return true;
                    return false;
                default: return false;
            }
        }

        public override string ObjectsLocking(ThreatModel tm)
        {
            return null;
        }

        /// <summary>
        /// Pastes only a UserRole, renamed through GetNewChildName. Anything else returns null.
        /// </summary>
        public override TMBaseObject PerformOperation(EnumAllowedOperations oper, TMBaseObject obj)
        {
            if (oper == EnumAllowedOperations.Paste && obj.GetType() == this.myEditableChildrenType())
            {
                // Example: pasting a role named "Guest" into a group that already holds "Guest"
                // renames it "Guest (2)" before it is added.
                obj.Name = GetNewChildName(obj);
                this.Collection.Add(obj);
                return obj;
            }
            return null;
        }
    }
}
