/*
 * Tests the object model itself, using the sample from Models. The checks cover: reference
 * resolution after a save and load; duplicate detection of access rules; merging two models; the
 * delete locks that come from other items referring to an item; the lock on a role's last call;
 * and pasting clones into a group. Lock listings are compared as exact strings, with one "Kind:
 * Name" per referrer, each ended by a CRLF.
 */
using System.Linq;
using BranoRex.Torpedo2.TMObjectModel;
using Xunit;
using Object = BranoRex.Torpedo2.TMObjectModel.Object;

namespace BranoRex.Torpedo2.Tests
{
    public class ObjectModelTests
    {
        [Fact]
        public void SavedModelLoadsWithEveryReferenceLinked()
        {
            // Works on a reloaded copy, so every reference below must have been relinked by
            // resolveGuids.
            ThreatModel tm = Models.Load(Models.Save(new Models().Tm));
            ApplicationDecompositionGroup adg = tm.ApplicationDecompositionGroup;
            UserRole customer = (UserRole)adg.RolesGroup.UserRolesGroup.Collection[0];
            ServiceRole service = (ServiceRole)adg.RolesGroup.ServiceRolesGroup.Collection[0];
            ApplicationData orders = (ApplicationData)adg.ApplicationDataGroup.Collection[0];
            Relevancy web = (Relevancy)tm.AttackPatternLibrary.Relevancies.Collection[0];
            Component site = (Component)adg.ComponentsGroup.Collection[0];
            Component db = (Component)adg.ComponentsGroup.Collection[1];
            Object page = (Object)site.Objects[0];

            // Both roles come back in their saved order, and as the same instances held in the
            // roles groups.
            Assert.Equal(new object[] { customer, service }, site.Roles.Cast<object>());
            Assert.Same(orders, site.ApplicationData[0]);
            Assert.Same(web, site.Relevancies[0]);
            // RunAs is expected to be the identity instance owned by the service role.
            Assert.Same(service.Identities[0], site.RunAs);
            Assert.Same(customer, page.Roles[0]);
            Assert.Same(orders, page.ApplicationData[0]);
            // Index 1 is the service role's conditional rule.
            ConditionalAccessControl acl = (ConditionalAccessControl)orders.ConditionalAccessControlsGroup.Collection[1];
            Assert.Same(service, acl.Role);
            Assert.Equal("own orders", acl.Condition);

            ApplicationUseCase uc = (ApplicationUseCase)tm.ApplicationUseCasesGroup.Collection[0];
            Assert.Same(customer, uc.Roles[0]);
            Assert.Same(orders, uc.ApplicationData);
            Assert.Same(tm.BusinessObjectivesGroup.Collection[0], uc.BusinessObjectives[0]);
            Call submit = (Call)uc.Calls[0], store = (Call)uc.Calls[1], show = (Call)uc.Calls[2];
            Assert.Same(customer, submit.Caller);
            Assert.Same(site, submit.Component);
            Assert.Same(orders, submit.DataSent[0]);
            Assert.Same(orders, store.DataRecieved[0]);
            Assert.Same(page, show.Component);
            // A call's roles are derived: Submit has Customer as its caller.
            Assert.Equal(new object[] { customer }, submit.Roles.Cast<object>());
            // Store impersonates, so it keeps Customer even though Web Site is its caller.
            Assert.Equal(new object[] { customer }, store.Roles.Cast<object>());
            // Show uses Delegate_Caller, and its role is expected to be the service role whose
            // identity Web Site runs as.
            Assert.Equal(new object[] { service }, show.Roles.Cast<object>());

            ConfidentialityThreat threat = (ConfidentialityThreat)tm.Threats.ConfidentialityThreats.Collection[0];
            Attack attack = (Attack)tm.AttackPatternLibrary.Attacks.Collection[0];
            Assert.Same(store, threat.Call);
            Assert.Same(customer, threat.Role);
            // The threat's assignment resolves to the countermeasure instance held in the library.
            Assert.Same(((Vulnerability)attack.Vulnerabilities[0]).Mitigations[0], ((MitigationAssignment)threat.Mitigations[0]).Mitigation);
            Assert.Equal("High", threat.RiskParams.Dictionary["Impact"]);
            // Impact stays Low although the rating parameters say "High", so the dictionary does
            // not set the property.
            Assert.Equal(EnumImpact.Low, threat.Impact);
            // The countermeasure is found in tm, so resolving it again reports success.
            Assert.True(((MitigationAssignment)threat.Mitigations[0]).Mitigation.resolveGuids(tm));
        }

        [Fact]
        public void AccessRuleIsADuplicateOnlyWithTheSamePermissions()
        {
            Models m = new Models();
            ConditionalAccessControlGroup acl = m.Orders.ConditionalAccessControlsGroup;
            // The rules compare equal when role and permissions match, even though these are new
            // instances.
            Assert.True(acl.Contains(new ConditionalAccessControl { Role = m.Customer, Read = true }));
            // Same role but a different permission is not a duplicate.
            Assert.False(acl.Contains(new ConditionalAccessControl { Role = m.Customer, Update = true }));
        }

        [Fact]
        public void MergeAddsTheOtherModelsItemsAndKeepsKnownOnes()
        {
            Models a = new Models();
            // b is a copy of a with the same guids, so its items match a's by identity.
            ThreatModel b = Models.Load(Models.Save(a.Tm));
            UserRole admin = new UserRole { Name = "Admin" };
            b.ApplicationDecompositionGroup.RolesGroup.UserRolesGroup.Add(admin);
            ((UserRole)b.ApplicationDecompositionGroup.RolesGroup.UserRolesGroup.Collection[0]).Name = "Renamed";

            // Merges b into a; expected results are checked next.
            a.Tm.MergeThreatModel(b);

            // Admin is appended, while Customer keeps its old name, so an item already known is
            // not overwritten by b's renamed copy.
            Assert.Equal(new[] { "Customer", "Admin" }, a.Tm.ApplicationDecompositionGroup.RolesGroup.UserRolesGroup.Collection.Cast<Role>().Select(r => r.Name));
            // Components, calls and threats present in both models are not duplicated.
            Assert.Equal(2, a.Tm.ApplicationDecompositionGroup.ComponentsGroup.Collection.Count);
            Assert.Equal(3, a.UseCase.Calls.Count);
            Assert.Single(a.Tm.Threats.ConfidentialityThreats.Collection);
        }

        [Fact]
        public void DeleteIsRefusedWhileReferencedAndAllowedAfterUpdateReferences()
        {
            Models m = new Models();
            // Customer is referred to by Web Site, Order Page, the Orders access rule and Place
            // Order, so deleting it is refused.
            Assert.False(m.Customer.IsOperationAllowed(EnumAllowedOperations.Delete, m.Tm, null));
            Assert.Equal("Component: Web Site\r\nObject: Order Page\r\nData ACL: Orders\r\nUse Case: Place Order\r\n", m.Customer.ObjectsLocking(m.Tm));

            UserRole other = new UserRole { Name = "Other" };
            // Replaces every reference to Customer with other, including Submit's caller, after
            // which nothing locks Customer.
            m.Customer.UpdateReferences(m.Tm, other);

            Assert.True(m.Customer.IsOperationAllowed(EnumAllowedOperations.Delete, m.Tm, null));
            Assert.Same(other, m.Submit.Caller);
        }

        [Fact]
        public void ItemsNamedByOthersListEachReferrer()
        {
            Models m = new Models();
            // Store is listed through the data it receives, and Show is absent because it carries
            // no data.
            Assert.Equal("Component: Web Site\r\nObject: Order Page\r\nComponent: Database\r\nUse Case: Place Order\r\nCall: Submit\r\nCall: Store\r\n", m.Orders.ObjectsLocking(m.Tm));
            Assert.False(m.Orders.IsOperationAllowed(EnumAllowedOperations.Delete, m.Tm, null));
            Assert.Equal("Use Case: Place Order\r\n", m.Sell.ObjectsLocking(m.Tm));
            Assert.Equal("Component: Web Site\r\nObject: Order Page\r\n", m.Web.ObjectsLocking(m.Tm));
            Assert.Equal("Vulnerability: Unvalidated input\r\n", ((Attack)m.Tm.AttackPatternLibrary.Attacks.Collection[0]).ObjectsLocking(m.Tm));
            // A new objective that nothing refers to may be deleted.
            Assert.True(new BusinessObjective().IsOperationAllowed(EnumAllowedOperations.Delete, m.Tm, null));
        }

        [Fact]
        public void LastCallOfARoleCannotBeDeleted()
        {
            Models m = new Models();
            // Submit is the only call whose caller is Customer, so it is locked by that role.
            Assert.False(m.Submit.IsOperationAllowed(EnumAllowedOperations.Delete, m.Tm, null));
            Assert.Equal("Role: Customer\r\n", m.Submit.ObjectsLocking(m.Tm));
            // The use case holding that call cannot be deleted either, while Store, called by Web
            // Site, can be.
            Assert.False(m.UseCase.IsOperationAllowed(EnumAllowedOperations.Delete, m.Tm, null));
            Assert.True(m.Store.IsOperationAllowed(EnumAllowedOperations.Delete, m.Tm, null));

            // A second call from Customer unlocks Submit.
            m.UseCase.Add(new Call { Name = "Again", Caller = m.Customer, Component = m.Site });
            Assert.True(m.Submit.IsOperationAllowed(EnumAllowedOperations.Delete, m.Tm, null));
        }

        [Fact]
        public void PasteNamesTheCopyWithTheFirstFreeNumber()
        {
            Models m = new Models();
            ComponentsGroup group = m.Tm.ApplicationDecompositionGroup.ComponentsGroup;
            // Pastes clones of Web Site into its own group.
            Assert.True(group.IsOperationAllowed(EnumAllowedOperations.Paste, m.Tm, m.Site.Clone()));
            TMBaseObject first = group.PerformOperation(EnumAllowedOperations.Paste, m.Site.Clone());
            TMBaseObject second = group.PerformOperation(EnumAllowedOperations.Paste, m.Site.Clone());

            // Each paste takes the first free number suffix: "(2)" and then "(3)".
            Assert.Equal("Web Site (2)", first.Name);
            Assert.Equal("Web Site (3)", second.Name);
            // The copy gets a new guid.
            Assert.NotEqual(m.Site.Guid, first.Guid);
            ((Object)((Component)first).Objects[0]).Name = "Copied Page";
            // Renaming the copy's nested object leaves the original unchanged, so nested objects
            // are copied too.
            Assert.Equal("Order Page", m.Page.Name);
            // The group itself cannot be deleted.
            Assert.False(group.IsOperationAllowed(EnumAllowedOperations.Delete, m.Tm, null));
            // An Object does not belong in the components group, so pasting one returns null.
            Assert.Null(group.PerformOperation(EnumAllowedOperations.Paste, new Object()));
        }
    }
}
