/*
 * Checks the HTML pages that AnalyticGenerator builds from the shared sample model: the data and
 * component access matrices, the service/object matrix, a component profile and the countermeasure
 * priority list. Most tests pass the model through Loaded first, so each page is built from a
 * model that was serialized and relinked as the program loads one. Assertions match exact HTML
 * fragments, and ordering is checked by comparing the positions of substrings.
 */
using System.Collections;
using BranoRex.Torpedo2.TMAnalytics;
using BranoRex.Torpedo2.TMObjectModel;
using Xunit;

namespace BranoRex.Torpedo2.Tests
{
    public class AnalyticsTests
    {
        /// <summary>
        /// Saves the model to XML and loads it back through Models.Load, so the test works on
        /// fresh, relinked objects rather than on the instances held in m.
        /// </summary>
        private static ThreatModel Loaded(Models m)
        {
            return Models.Load(Models.Save(m.Tm));
        }

        [Fact]
        public void DataMatrixPutsUserRolesFirstAndMarksUseCasesAndConditions()
        {
            Models m = new Models();
            // Gives the service role a name whose header cell can be matched exactly, so the
            // position comparison below tells the user role's column from the service role's.
            m.Service.Name = "Account";
            string page = new AnalyticGenerator().GenerateDataACM(Loaded(m));

            // If the service header were absent, IndexOf would return -1 and the comparison would
            // fail, so this asserts both that the header is present and that it comes after
            // Customer's.
            Assert.True(page.IndexOf("<td width='120'>Customer</td>") < page.IndexOf("<td width='120'>Account</td>"));
            // Customer's read grant on Orders carries usecase='1' because Place Order reads Orders
            // with the Customer role, and its image is the glowing green variant.
            Assert.Contains("<img src='R_green_glow.gif' cond='0' usecase='1' onmouseover='showMe(1,this,0,1)'", page);
            Assert.Contains("<div class='itemListitem' id='item_1'>Place Order</div>", page);
            // The service role's update rule has ConditionalAccess set, so its icon carries
            // cond='1', and its condition text is listed as number 1 in the Conditions block
            // asserted next.
            Assert.Contains("<img src='U_red_.gif' cond='1' usecase='0'", page);
            Assert.Contains("<b>Conditions:</b><br /><span class='numSpan'>1:</span><div class='conditions' id='condition_1'>own orders</div>", page);
        }

        [Fact]
        public void DataMatrixRefusesARoleThatIsNeitherUserNorService()
        {
            Models m = new Models();
            // ServiceId is an Identity, not a role; an access rule naming it is expected to
            // produce the error page rather than an exception, and the model is passed without a
            // round trip.
            m.Orders.ConditionalAccessControlsGroup.Add(new ConditionalAccessControl { Role = m.ServiceId, Read = true });
            Assert.Equal("<H1>Error occured while sorting roles.</H1>", new AnalyticGenerator().GenerateDataACM(m.Tm));
        }

        [Fact]
        public void ComponentMatrixListsDataAccessAndHighlightsObjects()
        {
            string page = new AnalyticGenerator().GenerateComponentACM(Loaded(new Models()));

            // The two fragments are two Orders cells in the component matrix, matching the two
            // rules in Models: a read marked green, and then an unmarked read followed by the
            // conditional update icon with cond='1'.
            Assert.Contains("<div class='accesscontrolItems'>Orders<BR /><img src='C.gif' cond='0' usecase='0' /><img src='R_green_.gif'", page);
            Assert.Contains("Orders<BR /><img src='C.gif' cond='0' usecase='0' /><img src='R.gif' cond='0' usecase='0' /><img src='U_red_.gif' cond='1'", page);
            // Cuts out only the Order Page row, from its label to the next closing row tag, so the
            // highlight assertion cannot be satisfied by another row.
            string pageRow = page.Substring(page.IndexOf("<span class='objectItem'>Web Site : </span>Order Page"));
            pageRow = pageRow.Substring(0, pageRow.IndexOf("</tr>"));
            Assert.Contains("<td class='componentItemsHilite'>", pageRow);
            // Calls are listed by item number as "[use case] call name".
            Assert.Contains("<div class='itemListitem' id='item_1'>[Place Order] Submit</div>", page);
        }

        [Fact]
        public void ServiceObjectMatrixFlagsCallsOutsideTheAcl()
        {
            Models m = new Models();
            AnalyticGenerator g = new AnalyticGenerator();
            string page = g.GenerateSOM(Loaded(m));

            // Submit, item 1, goes from Customer to Web Site, which lists Customer, so it gets the
            // ordinary highlight with a yellow bar.
            Assert.Contains("<td class='componentItemsHiliteSOM'><div style='height: 3px; font-size: 0px; line-height: 0px; background-color: #ffff00;'><!-- --></div><br /><div class='usecaseItems' onmouseover='showThis(1,this,1)' onmouseout='showThis(0,this)' usecase='[1]'>1. Submit</div>", page);
            // Store impersonates, so its effective role is Customer, which Database does not list;
            // the test expects the red "unauthorized" class and text.
            Assert.Contains("<td class='componentItemsHiliteUnathorized'><div style='height: 3px; font-size: 0px; line-height: 0px; background-color: #c60101;'><!-- --></div><br /><div class='usecaseItems' onmouseover='showThis(1,this,3)' onmouseout='showThis(0,this)' usecase='[3]'>1. Insert</div>", page);
            Assert.Contains("** UNAUTHORIZED ACTION **", page);

            // Granting Customer on Database and the service role on Order Page covers Store's
            // impersonated Customer role and Show's delegated service role, so no call is left to
            // flag.
            m.Db.Roles.Add(m.Customer);
            m.Page.Roles.Add(m.Service);
            Assert.DoesNotContain("UNAUTHORIZED", g.GenerateSOM(Loaded(m)));
        }

        [Fact]
        public void ProfileShowsCallersDataAndTheRolesOfInvokedComponents()
        {
            Models m = new Models();
            // Adds a call from Web Site itself with no target component; the profile assertions
            // below are expected to hold with it present.
            m.UseCase.Add(new Call { Name = "Log", Caller = m.Site, Action = "Write" });
            ThreatModel tm = Loaded(m);
            // After the reload, the first component is Web Site.
            Component site = (Component)tm.ApplicationDecompositionGroup.ComponentsGroup.Collection[0];
            string page = new AnalyticGenerator().GenerateComponentProfile(tm, site);

            // Customer is a caller of Web Site, and its row shows the data that the call sends,
            // Orders.
            Assert.Contains("<tr><td style='background-color: #eaf0f6;'>Customer</td><td><div class='aclRoles'>1. Orders</div></td><td></td></tr>", page);
            // Store impersonates, so Database is shown as invoked with Customer, not with the
            // service role.
            Assert.Contains("<tr><td style='background-color: #eaf0f6;'>Database</td><td><div class='aclRoles'>1. Customer</DIV></td><td></td>", page);
            // Show delegates to the caller, so Order Page is shown as invoked with the service
            // role "Web Account".
            Assert.Contains("<tr><td style='background-color: #eaf0f6;'>Order Page</td><td></td><td><div class='aclRoles'>1. Web Account</DIV></td>", page);
            // The threats group is neither a component nor an object, and the test expects an
            // empty string for it.
            Assert.Equal("", new AnalyticGenerator().GenerateComponentProfile(tm, tm.Threats));
        }

        [Fact]
        public void NodeListsDoNotFindAnAbsentNode()
        {
            Models m = new Models();
            // Runs the same checks on both node list types through their ArrayList base.
            foreach (ArrayList list in new ArrayList[] { new LinkedListNodes(), new LinkedCallNodes() })
            {
                list.Add(new LinkedListNode(m.Site, "Submit", 1, null));
                LinkedListNode absent = new LinkedListNode(m.Db, "Insert", 1, null);
                // A node for Database is expected not to be found, and Remove with it must leave
                // the list unchanged.
                Assert.Equal(-1, list.IndexOf(absent));
                list.Remove(absent);
                // A node for the same element but with a different action text is found at index
                // 0, so the match does not depend on that text.
                Assert.Equal(0, list.IndexOf(new LinkedListNode(m.Site, "Render", 1, null)));
                // Confirms that the earlier Remove of the absent node deleted nothing.
                Assert.Single(list);
            }
        }

        [Fact]
        public void PriorityListCountsEachCountermeasureOnceMostUsedFirst()
        {
            Models m = new Models();
            Mitigation validation = new Mitigation { Name = "Input validation" };
            // Puts the new countermeasure into the attack library beside Parameterized queries, so
            // the assignments below point at an item the model knows.
            FirstVulnerability(m.Tm).Add(validation);
            // Disclosure is already in the model; the two new threats are added to their own
            // groups next, giving three threats of three kinds.
            Threat[] threats = { m.Disclosure, new IntegrityThreat(), new AvailabilityThreat() };
            m.Tm.Threats.IntegrityThreats.Add(threats[1]);
            m.Tm.Threats.AvailabilityThreats.Add(threats[2]);
            // Each threat gets the validation countermeasure once, for a count of 3, while
            // Parameterized queries stays assigned only to Disclosure, for a count of 1.
            foreach (Threat t in threats)
                t.Mitigations.Add(new MitigationAssignment { Mitigation = validation });

            string page = new AnalyticGenerator().GenerateMitigationPriorityList(Loaded(m));

            // Requiring a position greater than 0 also rules out -1, so the entry must be present.
            int first = page.IndexOf("Input validation (<b>3</b>)");
            Assert.True(first > 0);
            // The count-3 entry must come before the count-1 entry.
            Assert.True(page.IndexOf("Parameterized queries (<b>1</b>)") > first);
        }

        /// <summary>
        /// Returns the first vulnerability of the first attack, which in Models is "Unvalidated
        /// input" under SQL Injection.
        /// </summary>
        private static Vulnerability FirstVulnerability(ThreatModel tm)
        {
            return (Vulnerability)((Attack)tm.AttackPatternLibrary.Attacks.Collection[0]).Vulnerabilities[0];
        }
    }
}
