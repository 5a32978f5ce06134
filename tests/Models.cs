/*
 * Builds the one sample threat model that every test file starts from, and exposes its items as
 * public fields so tests can reach or change any of them. The Customer user role reads Orders, and
 * the "Web Account" service role owns the identity websvc and may update Orders only under a
 * condition. Web Site runs as websvc and contains Order Page. The Place Order use case calls Web
 * Site, Database and Order Page, and one threat with one countermeasure ties into the Store call.
 * Save and Load give the XML round trip that tests use to get a relinked copy.
 */
using System.IO;
using System.Xml.Serialization;
using BranoRex.Torpedo2.TMObjectModel;
using Object = BranoRex.Torpedo2.TMObjectModel.Object;

namespace BranoRex.Torpedo2.Tests
{
    /// <summary>
    /// A small model holding every kind of item, built the way the program builds one.
    /// </summary>
    public class Models
    {
        public ThreatModel Tm = new ThreatModel();
        public UserRole Customer = new UserRole { Name = "Customer" };
        public ServiceRole Service = new ServiceRole { Name = "Web Account" };
        /// <summary>
        /// Attached to Service in the constructor and used as Web Site's RunAs, so the identity
        /// belongs to a role.
        /// </summary>
        public Identity ServiceId = new Identity { Name = "websvc" };
        public ApplicationData Orders = new ApplicationData { Name = "Orders" };
        public Relevancy Web = new Relevancy { Name = "Web" };
        public Component Site = new Component { Name = "Web Site" };
        public Component Db = new Component { Name = "Database" };
        public Object Page = new Object { Name = "Order Page" };
        public BusinessObjective Sell = new BusinessObjective { Name = "Sell" };
        public ApplicationUseCase UseCase = new ApplicationUseCase { Name = "Place Order", Read = true };
        /// <summary>
        /// Assigned in the constructor because each refers to other fields.
        /// </summary>
        public Call Submit, Store, Show;
        public Mitigation Param = new Mitigation { Name = "Parameterized queries", Description = "Bind values", HowTo = "Use parameters" };
        public ConfidentialityThreat Disclosure = new ConfidentialityThreat { Name = "Order disclosure" };

        public Models()
        {
            ApplicationDecompositionGroup adg = Tm.ApplicationDecompositionGroup;
            // Makes websvc one of the service role's identities; ObjectModelTests expects
            // Site.RunAs to resolve to service.Identities[0].
            Service.Add(ServiceId);
            adg.RolesGroup.UserRolesGroup.Add(Customer);
            adg.RolesGroup.ServiceRolesGroup.Add(Service);
            adg.ApplicationDataGroup.Add(Orders);
            // Customer may read Orders without condition.
            Orders.ConditionalAccessControlsGroup.Add(new ConditionalAccessControl { Role = Customer, Read = true });
            // The service role may update Orders only under the condition "own orders", which the
            // matrices show as condition 1.
            Orders.ConditionalAccessControlsGroup.Add(new ConditionalAccessControl { Role = Service, Update = true, ConditionalAccess = true, Condition = "own orders" });
            Tm.AttackPatternLibrary.Relevancies.Add(Web);
            Site.Roles.Add(Customer); Site.Roles.Add(Service);
            Site.ApplicationData.Add(Orders); Site.Relevancies.Add(Web);
            Site.RunAs = ServiceId;
            Page.Roles.Add(Customer); Page.ApplicationData.Add(Orders); Page.Relevancies.Add(Web);
            // Order Page is nested in Web Site, so it is reached through Site.Objects rather than
            // the components group.
            Site.Add(Page);
            Db.Roles.Add(Service); Db.ApplicationData.Add(Orders);
            adg.ComponentsGroup.Add(Site);
            adg.ComponentsGroup.Add(Db);
            Tm.BusinessObjectivesGroup.Add(Sell);
            UseCase.Roles.Add(Customer); UseCase.ApplicationData = Orders; UseCase.BusinessObjectives.Add(Sell);
            // Customer calls Web Site and sends Orders.
            Submit = new Call { Name = "Submit", Caller = Customer, Component = Site, Action = "Submit" };
            Submit.DataSent.Add(Orders);
            // Web Site calls Database while impersonating its caller.
            Store = new Call { Name = "Store", Caller = Site, Component = Db, Action = "Insert", Authorization = EnumAuthorization.Impersonate };
            Store.DataRecieved.Add(Orders);
            // Web Site calls Order Page with Delegate_Caller.
            Show = new Call { Name = "Show", Caller = Site, Component = Page, Action = "Render", Authorization = EnumAuthorization.Delegate_Caller };
            UseCase.Add(Submit); UseCase.Add(Store); UseCase.Add(Show);
            Tm.ApplicationUseCasesGroup.Add(UseCase);
            Attack attack = new Attack { Name = "SQL Injection" };
            Vulnerability v = new Vulnerability { Name = "Unvalidated input" };
            v.Add(Param);
            attack.Add(v);
            Tm.AttackPatternLibrary.Attacks.Add(attack);
            // The threat points at the Store call and at Customer.
            Disclosure.Call = Store; Disclosure.Role = Customer;
            Disclosure.Mitigations.Add(new MitigationAssignment { Mitigation = Param });
            // Only the rating parameter is set; the Impact property keeps its default, and
            // ObjectModelTests expects Low after a reload.
            Disclosure.RiskParams.Dictionary["Impact"] = "High";
            Tm.Threats.ConfidentialityThreats.Add(Disclosure);
        }

        public static string Save(ThreatModel tm)
        {
            StringWriter w = new StringWriter();
            // Writing to a StringWriter makes the XML declare UTF-16, which is why tests write
            // saved text with Encoding.Unicode.
            new XmlSerializer(typeof(ThreatModel)).Serialize(w, tm);
            return w.ToString();
        }

        /// <summary>
        /// Loads a model as the program does: the serializer, then resolveGuids.
        /// </summary>
        public static ThreatModel Load(string xml)
        {
            ThreatModel tm = (ThreatModel)new XmlSerializer(typeof(ThreatModel)).Deserialize(new StringReader(xml));
            // The Assert.Same checks across the tests depend on this step after deserialization.
            tm.resolveGuids();
            return tm;
        }
    }
}
