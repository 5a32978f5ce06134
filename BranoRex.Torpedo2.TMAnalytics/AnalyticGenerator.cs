/*
 * Builds HTML analysis pages from a ThreatModel: a data access matrix, a component access matrix,
 * a service-object matrix, a profile for one component or object, and a ranked countermeasure
 * list. Each public generator works alone and keeps all its state in locals, apart from the
 * MAX_COLUMN_WIDTH label limit. The matrix generators first gather access facts into Hashtables
 * keyed by getKey(role GUID, item GUID). They then split roles into user and service groups, sort
 * each by name, and emit rows with a StringBuilder. Condition and use-case footnotes are numbered
 * by counters that advance in the same order their texts are appended to lists, so a number in a
 * cell matches the entry printed below the table. Pages refer to functions.js, styles.css and
 * images by bare file name, so those files must sit beside the saved HTML.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;

using BranoRex.Torpedo2.TMObjectModel;
using static Microsoft.ACESec.IOSec;
using Object = BranoRex.Torpedo2.TMObjectModel.Object;

namespace BranoRex.Torpedo2.TMAnalytics
{
    /// <summary>
    /// This class generates the matrices, charts and reports that are used to analyze a threat model.
    /// </summary>
    public class AnalyticGenerator
    {
        #region Contructors

        private string GRAPHICS_FOLDER;

        public string GraphicsFolder
        {
            set
            {
                GRAPHICS_FOLDER = value;
            }

            get
            {
                return GRAPHICS_FOLDER;
            }
        }

        /// <summary>
        /// Passed to getSingleLineDisplayName for every role, data, component and object label, so
        /// all matrix headers and row titles are capped to the same width.
        /// </summary>
        private const int MAX_COLUMN_WIDTH = 64;

        /// <summary>
        /// Basic contructor of the class.
        /// </summary>
        public AnalyticGenerator ()
        {
        }

        #endregion

        #region Data ACM

        /// <summary>
        /// This method generates the data access control matrix (DACM).
        /// </summary>
        public string GenerateDataACM(ThreatModel tm)
        {
            // Works in two passes. The first reads each data item's conditional access entries
            // into accessHash as four-slot CRUD rows and collects role columns. The second writes
            // one table row per data item and one cell per role. In each cell, every granted CRUD
            // letter is checked against the use cases to pick a plain or glowing icon.
            string[] row;
            ArrayList roleList = new ArrayList();
            ArrayList dataList = new ArrayList();
            // Maps getKey(role GUID, data GUID) to a string[4] in Create, Read, Update, Delete
            // order. A slot holds "UNCONDITIONAL", a condition number as text, or "" when not
            // granted.
            Hashtable accessHash = new Hashtable();
            // Condition numbers start at 1 and rise once per conditional entry, in the order the
            // entries are read. conditionList gets the matching text at the same moment, so number
            // n is the nth printed condition.
            int cond = 0;
            // Use-case footnote counter. It rises only when a cell's supporting use case list is
            // non-empty, and that list's text is then appended to useCaseList, keeping [n] in step
            // with item_n.
            int cnt = 0;
            ArrayList conditionList = new ArrayList();
            ArrayList useCaseList = new ArrayList();
            string key; 
            string htmlValue = ""; 
            StringBuilder results = new StringBuilder();
            int c = 0;

            // dataList is filled in collection order here, so the data rows follow the model's
            // order and not the role order.
            foreach (ApplicationData data in tm.ApplicationDecompositionGroup.ApplicationDataGroup.Collection)
            {
                dataList.Add(data);
                foreach (ConditionalAccessControl conditionalAccess in data.ConditionalAccessControlsGroup.Collection)
                {
                   // case : create read update delete
                    row = new string[] {"", "", "", ""};
                    // Unconditional entries mark their granted slots with the literal
                    // "UNCONDITIONAL". Conditional entries take a fresh number instead.
                    if (! conditionalAccess.ConditionalAccess)
                    {
                        if (conditionalAccess.Create)
                            row[0] = "UNCONDITIONAL";

                        if (conditionalAccess.Read)
                            row[1] = "UNCONDITIONAL";
             
                        if (conditionalAccess.Update)
                            row[2] = "UNCONDITIONAL";
               
                        if (conditionalAccess.Delete)
                            row[3] = "UNCONDITIONAL";
                    }
                    else
                    {
                        // For example, if the first conditional entry grants Read and Update, cond
                        // becomes 1 and the row is {"", "1", "1", ""}. An entry granting nothing
                        // still consumes a number and lists its condition.
                        cond ++;
                        conditionList .Add (conditionalAccess.Condition);

                        if (conditionalAccess.Create)
                            row[0] = "" + cond;
                        if (conditionalAccess.Read)
                            row[1] = "" + cond;
                        if (conditionalAccess.Update)
                            row[2] = "" + cond;
                        if (conditionalAccess.Delete)
                            row[3] = "" + cond;
                    }

                    // Several entries can name the same role for the same data, so they are merged
                    // into one row. A later entry overwrites only the slots it grants.
                    // Unconditional Read followed by conditional Update #1 gives {"",
                    // "UNCONDITIONAL", "1", ""}.
                    key = getKey(conditionalAccess.Role.Guid.ToString(), data.Guid.ToString());
                    if (accessHash[key] != null)
                    {
                        string[] rowOld = (string[]) accessHash[key];
                        // Hashtable.Add throws on an existing key, so the old entry is removed
                        // before the merged row is added back.
                        accessHash.Remove(key);
                        if (row[0] != "") 
                            rowOld[0] = row[0];
                        if (row[1] != "")
                            rowOld[1] = row[1];
                        if (row[2] != "")
                            rowOld[2] = row[2];
                        if (row[3] != "")
                            rowOld[3] = row[3];
                        accessHash.Add(key, rowOld);
                    }
                    else
                        accessHash.Add(key, row);

                    // Roles are collected in the order they first grant access to any data. The
                    // order is replaced by the sort below.
                    if (! roleList.Contains(conditionalAccess.Role))
                        roleList.Add(conditionalAccess.Role);
                }
            }

            // Adds every defined user and service role, so roles without any data access still get
            // a column, filled with blank cells.
            foreach (UserRole role in tm.ApplicationDecompositionGroup.RolesGroup.UserRolesGroup.Collection)
            {
                if (! roleList.Contains(role))
                    roleList.Add(role);
            }
            foreach (ServiceRole serviceRole in tm.ApplicationDecompositionGroup.RolesGroup.ServiceRolesGroup.Collection)
            {
                if (! roleList.Contains(serviceRole))
                    roleList.Add(serviceRole);
            }

            ArrayList uRoleList = new ArrayList();
            ArrayList sRoleList = new ArrayList();
              // The header has exactly two groups, so a Role that is neither UserRole nor
              // ServiceRole ends the method with an error page and no matrix.
              foreach (Role role in roleList)
              {
                  if (role is UserRole)
                      uRoleList.Add(role) ;
                  else if (role is ServiceRole)
                      sRoleList.Add(role) ;
                  else
                      return "<H1>Error occured while sorting roles.</H1>";
              }

            // User roles come first here, matching the header below, where the User Roles colspan
            // precedes Service Roles. Changing one order without the other would put roles under
            // the wrong heading.
            IComparer comparer = new ObjectNameComparer();
            uRoleList.Sort(comparer);
            sRoleList.Sort(comparer);
            roleList .Clear();
            foreach (Role role in uRoleList)
                roleList.Add (role);
            foreach (Role role in sRoleList)
                roleList.Add(role);

            // The same collection was read in the first pass, so this only appends items not
            // already in dataList.
            foreach (ApplicationData data in tm.ApplicationDecompositionGroup.ApplicationDataGroup.Collection)
            {
                if (! dataList.Contains(data))
                    dataList.Add(data);
            }

            int totalWidth = 736;
            
            int headerWidth = 130;
            
            int cellWidth = 120;

            int dataCount = roleList.Count * cellWidth + headerWidth;

            int rolesWidth = uRoleList.Count * cellWidth + headerWidth - 2;
            
            if (rolesWidth > totalWidth)
                rolesWidth = totalWidth;
            
            // The page head links functions.js and styles.css by relative path. The showMe
            // handlers on the icons can only come from that script.
            results.Append("<?xml version='1.0' encoding='utf-8'?>");
			results.Append("<html>");
			
            results.Append("<HEAD>");
			results.Append("<TITLE></TITLE>");
            results.Append("<script src='functions.js' language='javascript'></script>");
			results.Append("<LINK rel='stylesheet' type='text/css' href='styles.css'/>");
            results.Append("</HEAD>");
            
            results.Append("<body>");
			results.Append("<div class='matrixTitle'>");
			results.Append("<img src='DACM_header.jpg'/>");
			results.Append("</div>");
            results.Append("<br/>");
			results.Append("<div id='extra'>");
			results.Append("<table border='0' cellpadding='0' cellspacing='0' id='mainTbl'>");
			results.Append("<tr >");
			// The colspans are the group counts, so the two heading cells together span exactly
			// the roleList columns written next.
			results.Append("<td style='background-color:#f7f7f7;' ></td><td colspan='" + uRoleList.Count + "' class='rolesHeader'><img src='userrole_icon.jpg' align='absmiddle'/>User Roles</td><td colspan='" + sRoleList.Count + "' style='border-left:1px solid #FFFFFF;' class='rolesHeader'><img src='servicerole_icon.jpg' align='absmiddle'/>Service Roles</td>");
			results.Append("</tr>");
			results.Append("<tr class='roleTitles'>");
			results.Append("<td width='"+ headerWidth +"' id='dataHeader'><img src='data_icon.jpg' align='absmiddle'/>Data</td>");

            // One column heading per role in the sorted order. Every data row below walks roleList
            // in the same order, so cells line up with these headings.
            foreach (Role role in roleList)
            {
                results.Append("<td width='" + cellWidth + "'>" + EncodeHtml(role.getSingleLineDisplayName(MAX_COLUMN_WIDTH)) + "</td>");
            }
            results.Append("</tr>");
            // Each data item yields one row. A cell holds four icons in C, R, U, D order, or a
            // single blank when the role has no entry.
            foreach(ApplicationData data in dataList)
            {
                results.Append("<tr class='accessRow'>");
                results.Append("<td class='dataElements'>"+ EncodeHtml(data.getSingleLineDisplayName(MAX_COLUMN_WIDTH)) +"</td>");
                foreach (Role role in roleList)
                {
                    // A role with no entry for this data gets a blank cell (&#160;) rather than
                    // four empty CRUD icons.
                    if (accessHash[getKey(role.Guid.ToString(),data.Guid.ToString())] != null)
                    {
                        // htmlValue collects the four icons for this cell. flag is reassigned
                        // before use in each granted slot, so its starting value does not reach
                        // the output.
                        htmlValue = "";
                        bool flag = true;
                        row = (string[]) accessHash[getKey(role.Guid.ToString(),data.Guid.ToString())];
                        if (row[0] != "")
                        {

                            // IsAvailable decides whether the grant is backed by the model's use
                            // cases. True selects the glow icon and looks up the supporting use
                            // cases to number as a footnote.
                            flag = tm.ApplicationUseCasesGroup.IsAvailable (role, data, EnumCRUD.Create);
                            if(flag)
                            {
                                ArrayList ActiveUseCaseList = tm.ApplicationUseCasesGroup.FindSupportingUseCases (role, data, EnumCRUD.Create);
                                if(ActiveUseCaseList.Count > 0)
                                {
                                    // For example, if the first supported Create has use cases
                                    // "Login" and "Edit", cnt becomes 1 and useCaseList gets
                                    // "Login, Edit, ". That entry is printed later as [1] "Login,
                                    // Edit".
                                    cnt++;
                                    string strUseCaseList = "";
                                    foreach(string s in ActiveUseCaseList)
                                    {
                                       strUseCaseList += (s+", ");
                                    }
                                    useCaseList.Add(strUseCaseList);
                                }
                            }

                            // Green means unconditional and red means conditional. The plain and
                            // _glow variants follow flag. cond carries the condition number (0 for
                            // unconditional) and usecase carries the current cnt, both passed to
                            // showMe on hover.
                            if (row[0] == "UNCONDITIONAL")
                            {
                                if (flag == false)
                                    htmlValue += ("<img src='C_green_.gif' cond='0' usecase='0' onmouseover='showMe(1,this,0,0)' onmouseout='showMe(0,this)' />");
                                else
                                    htmlValue += ("<img src='C_green_glow.gif' cond='0' usecase='" + cnt + "' onmouseover='showMe(1,this,0," + cnt + ")' onmouseout='showMe(0,this)' />");
                            }
                            else
                            {
                                if (flag == false)
                                    htmlValue += ("<img src='C_red_.gif' cond='" + row[0] + "' usecase='0' onmouseover='showMe(1,this," + row[0] + ",0)' onmouseout='showMe(0,this)' />");
                                else
                                    htmlValue += ("<img src='C_red_glow.gif' cond='" + row[0] + "' usecase='" + cnt + "' onmouseover='showMe(1,this," + row[0] + "," + cnt + ")' onmouseout='showMe(0,this)' />");
                            }
                        }
                        else
                            htmlValue += ("<img src='C.gif' cond='0' usecase='0' hspace='0'/>");

                        // Read repeats the Create logic on slot 1 with EnumCRUD.Read. It shares
                        // cnt and useCaseList, so footnote numbers keep rising across slots, cells
                        // and rows.
                        if (row[1] != "")
                        {
                            flag = tm.ApplicationUseCasesGroup.IsAvailable (role, data, EnumCRUD.Read);
                            if(flag)
                            {
                                ArrayList ActiveUseCaseList = tm.ApplicationUseCasesGroup.FindSupportingUseCases (role, data, EnumCRUD.Read);
                                
                                if(ActiveUseCaseList.Count > 0)
                                {
                                    cnt++;
                                    string strUseCaseList = "";
                                    foreach(string s in ActiveUseCaseList)
                                    {
                                        strUseCaseList += (s+", ");
                                    }
                                    useCaseList.Add(strUseCaseList);
                                }
                            }

                            if (row[1] == "UNCONDITIONAL")
                            {
                                if (flag == false)
                                    htmlValue += ("<img src='R_green_.gif' cond='0' usecase='0' onmouseover='showMe(1,this,0,0)' onmouseout='showMe(0,this)' />");
                               else
                                   htmlValue += ("<img src='R_green_glow.gif' cond='0' usecase='" + cnt + "' onmouseover='showMe(1,this,0," + cnt + ")' onmouseout='showMe(0,this)' />");
                            }
                            else
                            {
                                if (flag == false)
                                    htmlValue += ("<img src='R_red_.gif' cond='" + row[1] + "' usecase='0' onmouseover='showMe(1,this," + row[1] + ",0)' onmouseout='showMe(0,this)' />");
                                else
                                    htmlValue += ("<img src='R_red_glow.gif' cond='" + row[1] + "' usecase='" + cnt + "' onmouseover='showMe(1,this," + row[1] + "," + cnt + ")' onmouseout='showMe(0,this)' />");
                            }
                        }
                        else
                            htmlValue += ("<img src='R.gif' cond='0' usecase='0' hspace='0'/>");


                        // Update uses slot 2 and EnumCRUD.Update, in the same pattern as Create.
                        if (row[2] != "")
                        {
                            flag = tm.ApplicationUseCasesGroup.IsAvailable (role, data, EnumCRUD.Update);
                            if(flag)
                            {
                                ArrayList ActiveUseCaseList = tm.ApplicationUseCasesGroup.FindSupportingUseCases (role, data, EnumCRUD.Update);
                                if(ActiveUseCaseList.Count > 0)
                                {
                                    cnt++;
                                    string strUseCaseList = "";
                                    foreach(string s in ActiveUseCaseList)
                                    {
                                        strUseCaseList += (s+", ");
                                    }
                                    useCaseList.Add(strUseCaseList);
                                }
                            }

                            if (row[2] == "UNCONDITIONAL")
                            {
                                if (flag == false)
                                    htmlValue += ("<img src='U_green_.gif' cond='0' usecase='0' onmouseover='showMe(1,this,0,0)' onmouseout='showMe(0,this)' />");
                                 else
                                    htmlValue += ("<img src='U_green_glow.gif' cond='0' usecase='" + cnt + "' onmouseover='showMe(1,this,0," + cnt + ")' onmouseout='showMe(0,this)' />");
                            }
                            else
                            {
                                if (flag == false)
                                    htmlValue += ("<img src='U_red_.gif' cond='" + row[2] + "' usecase='0' onmouseover='showMe(1,this," + row[2] + ",0)' onmouseout='showMe(0,this)' />");
                                else
                                    htmlValue += ("<img src='U_red_glow.gif' cond='" + row[2] + "' usecase='" + cnt + "' onmouseover='showMe(1,this," + row[2] + "," + cnt + ")' onmouseout='showMe(0,this)' />");
                            }
                        }
                        else
                            htmlValue += ("<img src='U.gif' cond='0' usecase='0' hspace='0'/>");

                        // Delete uses slot 3 and EnumCRUD.Delete, in the same pattern as Create.
                        if (row[3] != "")
                        {
                            flag = tm.ApplicationUseCasesGroup.IsAvailable (role, data, EnumCRUD.Delete);
                            if(flag)
                            {
                                ArrayList ActiveUseCaseList = tm.ApplicationUseCasesGroup.FindSupportingUseCases (role, data, EnumCRUD.Delete);
                                if(ActiveUseCaseList.Count > 0)
                                {
                                    cnt++;
                                    string strUseCaseList = "";
                                    foreach(string s in ActiveUseCaseList)
                                    {
                                        strUseCaseList += (s+", ");
                                    }
                                    useCaseList.Add(strUseCaseList);
                                }
                            }

                            if (row[3] == "UNCONDITIONAL")
                            {
                                if (flag == false)
                                    htmlValue += ("<img src='D_green_.gif' cond='0' usecase='0' onmouseover='showMe(1,this,0,0)' onmouseout='showMe(0,this)' />");
                                else
                                    htmlValue += ("<img src='D_green_glow.gif' cond='0' usecase='" + cnt + "' onmouseover='showMe(1,this,0," + cnt + ")' onmouseout='showMe(0,this)' />");
                            }
                            else
                            {
                                if (flag == false)
                                    htmlValue += ("<img src='D_red_.gif' cond='" + row[3] + "' usecase='0' onmouseover='showMe(1,this," + row[3] + ",0)' onmouseout='showMe(0,this)' />");
                                else
                                    htmlValue += ("<img src='D_red_glow.gif' cond='" + row[3] + "' usecase='" + cnt + "' onmouseover='showMe(1,this," + row[3] + "," + cnt + ")' onmouseout='showMe(0,this)' />");
                            }
                        }
                        else
                            htmlValue += ("<img src='D.gif' cond='0' usecase='0' hspace='0'/>");

                        // The four icons are concatenated with no separators, so they sit side by
                        // side in the cell.
                        results.Append("<td class='dataItems'>" + htmlValue.Trim () + "</td>");
                    }
					
                    else
						results.Append("<td class='dataItems'>&#160;</td>");
                }
                results.Append("</tr>");
            }

			// Closes the matrix and adds the legend image explaining the icon colours.
			results.Append("</table></div> <br /> <div><img src='legend_DACM.gif' /></div><br /><br />");

            
 
            results.Append("<div class='conditionList'>");
			results.Append("<b>Conditions:</b><br />");
			
            // c restarts at 1 and follows conditionList order, which is the order cond was
            // assigned. So id condition_n holds the text for cells whose cond is n.
            foreach(string s in conditionList)
            {
                c++;
                results.Append("<span class='numSpan'>" + c + ":</span><div class='conditions' id='condition_"+c +"'>"+ EncodeHtml(s) +"</div>");
            }
            
            results.Append("</div><br /><br /><div class='itemList'><div id='itemTitle'><b>Use Cases:</b></div>");
            
            
            // c is reset so the use case footnotes number from 1 again, separately from the
            // conditions.
            c = 0;
             foreach(string s in useCaseList)
             {
                 if(s == "")
                     continue;
                 c++;
                 // Each stored entry ends with ", ", and Substring drops those two characters:
                 // "Login, Edit, " prints as "Login, Edit".
                 results.Append("<span class='numSpan'>[" + c + "]</span><div class='itemListitem' id='item_" + c + "'>" + EncodeHtml(s.Substring (0, s.Length -2)) + "</div>");
             }
            
            results.Append("</div><div id='msg'></div>");

            // These zero-size images reference background files without displaying anything.
            results.Append("<img src='column_header_bg.gif' width='0' height='0' />");
            results.Append("<img src='wave_bg1.jpg' width='0' height='0' />");
            results.Append("<img src='row_header_bg.gif' width='0' height='0' />");
            results.Append("<img src='cell_hilite_bg.jpg' width='0' height='0' />");

			results.Append ("</body></html>");

			return results.ToString();
		}
        
        #endregion
        
        #region Component ACM
        
        /// <summary>
        /// This method generates the component access control matrix (CACM).
        /// </summary>
        public string GenerateComponentACM(ThreatModel tm)
        {
            // The component access matrix has one row per component, followed by one row per
            // object inside it. A component cell lists each data item the component holds that
            // grants the role access, with CRUD icons. Cells for both rows also show a footnote to
            // the calls that support the role.
            ArrayList roleList = new ArrayList();
            // Maps getKey(role GUID, component or object GUID) to an ArrayList of string[6] rows.
            // Object keys always map to empty lists.
            Hashtable accessHash = new Hashtable();
            StringBuilder results = new StringBuilder();
            string[] row;
            int cond = 0;
            ArrayList conditionList = new ArrayList();
            ArrayList callList = new ArrayList();
            ArrayList row2;
            bool flag;

            // prepared hashtable for ACM
            foreach (Component component in tm.ApplicationDecompositionGroup.ComponentsGroup.Collection)
            {
                // A role on a component's list gets a key only if the component has no data, or if
                // one of its data items has an access entry for that role. Otherwise the cell
                // stays blank.
                foreach (Role role in component.Roles  )
                {
                    if (! roleList.Contains(role))
                        roleList.Add(role);

                    if (component.ApplicationData.Count == 0)
                    {
                        // A component with no data still gets an entry, an empty list, so the
                        // role's cell is highlighted with no data lines under it.
                        accessHash.Add(getKey(role.Guid.ToString(), component.Guid.ToString()), new ArrayList());
                    }
                    else
                    {
                        foreach (ApplicationData appData in component.ApplicationData  )
                        {
                            // row2 is a fresh list for each data item. It is replaced below by the
                            // stored list once the key exists, so rows for all data items build up
                            // under one key.
                            row2 = new ArrayList();
                            foreach(ConditionalAccessControl conditionalAccess in appData.ConditionalAccessControlsGroup.Collection)
                            {
                                // Slots 0 to 3 hold C, R, U, D as the letter itself for
                                // unconditional access, a condition number, or "". Slot 4 holds
                                // the encoded display name of the data and slot 5 its GUID, used
                                // to find the row again.
                                row = new string[] {"", "", "", "", "",""};

                                if (conditionalAccess.Role == role)
                                {
                                    // On a later entry for the same role and component, the stored
                                    // list is taken out. Any row already made for this data item
                                    // is reused, so its grants merge as in the data matrix.
                                    if (accessHash[getKey(role.Guid.ToString(), component.Guid.ToString())] != null)
                                    {
                                        row2 = (ArrayList) accessHash[getKey(role.Guid.ToString(), component.Guid.ToString())];
                                        accessHash.Remove (getKey(role.Guid.ToString(), component.Guid.ToString()));
                                        flag = false;
                                        // Rows are matched on the GUID in slot 5. If several rows
                                        // match, the last one wins.
                                        foreach (object o in row2)
                                        {
                                            string[] tempRow = (string[]) o;
                                            if(tempRow[5] == appData.Guid.ToString())
                                            {
                                                row = tempRow;
                                                flag = true;
                                            }
                                        }
                                        // The matched row is removed and re-added at the end
                                        // below, so a merged data row moves to the end of the
                                        // list.
                                        if (flag)
                                          row2.Remove (row);
                                    }

                                    row[5] = appData.Guid.ToString();
                                    row[4] = EncodeHtml(appData.getSingleLineDisplayName(MAX_COLUMN_WIDTH));

                                    // cond advances for every conditional entry, even one that
                                    // grants nothing. The printed condition list therefore matches
                                    // numbering by entry, not by cell.
                                    if (conditionalAccess.ConditionalAccess)
                                    {
                                        cond ++;
                                        conditionList .Add (conditionalAccess.Condition);
                                    }

                                    // Example: an unconditional entry granting Create and Read
                                    // sets {"C", "R", "", ""}. A conditional entry #3 granting
                                    // Delete would set slot 3 to "3".
                                    if (conditionalAccess.Create)
                                    {
                                        if (conditionalAccess.ConditionalAccess)
                                            row[0] = cond + "";
                                        else
                                            row[0] = "C";
                                    }
                                    if (conditionalAccess.Read)
                                    {
                                        if (conditionalAccess.ConditionalAccess)
                                            row[1] = cond + "";
                                        else
                                            row[1] = "R";
                                    }
                                    if (conditionalAccess.Update)
                                    {
                                        if (conditionalAccess.ConditionalAccess)
                                            row[2] = cond + "";
                                        else
                                            row[2] = "U";
                                    }
                                    if (conditionalAccess.Delete)
                                    {
                                        if (conditionalAccess.ConditionalAccess)
                                            row[3] = cond + "";
                                        else
                                            row[3] = "D";
                                    }
                                    
                                    row2.Add (row);
                                    // The key was removed above whenever it existed, so this Add
                                    // does not meet a duplicate.
                                    accessHash.Add(getKey(role.Guid.ToString(), component.Guid.ToString()), row2);
                                }
                            }
                        }
                    }
                }

                // Object rows never carry data lines. Each role on the object gets an empty list,
                // and the cell shows only the highlight bar and any call footnote.
                foreach (Object obj in component.Objects)
                {
                    foreach (Role role in obj.Roles)
                    {
                        if (! roleList.Contains(role))
                            roleList.Add(role);

                        row2 = new ArrayList();
						
                        // Removed before adding, so a role listed twice on the same object
                        // replaces its entry instead of making Hashtable.Add throw.
                        if (accessHash[getKey(role.Guid.ToString(), obj.Guid.ToString())] != null)
							accessHash.Remove(getKey(role.Guid.ToString(), obj.Guid.ToString()));
						
                        accessHash.Add(getKey(role.Guid.ToString(), obj.Guid.ToString()), row2);
					
                    }

                }
            }
            
             // Adds all defined roles, so roles with no component access still get a column.
             foreach (UserRole role in tm.ApplicationDecompositionGroup.RolesGroup.UserRolesGroup.Collection)
            {
                if (! roleList.Contains(role))
                    roleList.Add(role);
             }
            
            foreach (ServiceRole role in tm.ApplicationDecompositionGroup.RolesGroup.ServiceRolesGroup.Collection)
            {
                if (! roleList.Contains(role))
                    roleList.Add(role);
            }

            ArrayList uRoleList = new ArrayList();
            ArrayList sRoleList = new ArrayList();
              foreach (Role role in roleList)
              {
                  // Same rule as the data matrix: any other Role subtype aborts with the error
                  // page.
                  if (role is UserRole)
                      uRoleList.Add(role) ;
                  else if (role is ServiceRole)
                      sRoleList.Add(role) ;
                  else
                      return "<H1>Error occured while sorting roles.</H1>";
              }

            // This matrix puts service roles before user roles, and the header colspans below use
            // the same order.
            IComparer comparer = new ObjectNameComparer();
            sRoleList.Sort(comparer);
            uRoleList.Sort(comparer);
            roleList .Clear();
            foreach (Role role in sRoleList)
                roleList.Add (role);
             foreach (Role role in uRoleList)
                 roleList.Add(role);

            int headerWidth = 130;
            int cellWidth = 120;
            // Call footnote counter shared by component and object rows, matching the order of
            // callList.
            int cnt2 = 0;

            results.Append("<?xml version='1.0' encoding='utf-8' ?>");
            results.Append("<html>");
            results.Append("<head>");
            results.Append("<title></title>");
            results.Append("<script src='functions.js' language='javascript'></script>");
            results.Append("<link rel='stylesheet' type='text/css' href='styles.css' />");
            results.Append("</head>");
            results.Append("<body>");
            results.Append("<div class='matrixTitle'>");
            results.Append("<img src='CACM_header.jpg' />");
            results.Append("</div>");
            results.Append("<br />");
            results.Append("<div id='extra'>");
            results.Append("<table border='0' cellpadding='0' cellspacing='0' id='mainTbl'>");
            results.Append("<tr>");
            results.Append("<td style='background-color: #f7f7f7;'>");
            results.Append("</td>");
            results.Append("<td colspan='" + sRoleList.Count + "' class='rolesHeader'>");
            results.Append("<img src='servicerole_icon.jpg' align='absmiddle' />Service Roles</td>");
            results.Append("<td colspan='"+ uRoleList.Count +"' style='border-left: 1px solid #FFFFFF;' class='rolesHeader'>");
            results.Append("<img src='userrole_icon.jpg' align='absmiddle' />User Roles</td>");
            results.Append("</tr>");
            results.Append("<tr class='roleTitles'>");
			results.Append("<td id='dataHeader' width='"+ headerWidth+"'>");
			results.Append("<img src='component_icon.jpg' align='absmiddle' />Components</td>");
			
            foreach (Role role in roleList)
            {
				results.Append("<td width='"+ cellWidth +"'>"+ EncodeHtml (role.getSingleLineDisplayName(MAX_COLUMN_WIDTH)) +"</td>");
            }
			
            results.Append("</tr>");
			
            // Rows follow the ComponentsGroup order. Each component row is followed at once by
            // rows for its objects.
            foreach (Component component in tm.ApplicationDecompositionGroup.ComponentsGroup.Collection)
            {
				results.Append("<tr class='accessRow'>");
                results.Append("<td class='componentElements'>" + EncodeHtml (component.getSingleLineDisplayName(MAX_COLUMN_WIDTH)) + "</td>");
				
                foreach (Role role in roleList)
                {
                    // The yellow 3px bar marks a cell whose role has an entry for this component.
                    if (accessHash[getKey(role.Guid.ToString(),component.Guid.ToString())] != null)
                    {
                        results.Append("<td class='componentItemsHilite'>");
						results.Append("<div style='height: 3px; font-size: 0px; line-height: 0px; background-color: #ffff00;'>");
						results.Append("<!-- -->");
						results.Append("</div>");
						results.Append("<br />");
                        // FindSupportingCalls lists the calls backing this role on this component.
                        // A non-empty list gets the next cnt2, and its text goes into callList in
                        // the same step, so [n] matches item_n.
                        ArrayList ActiveCallList = tm.ApplicationUseCasesGroup.FindSupportingCalls (role, component);
                        if(ActiveCallList.Count > 0)
                        {
                            cnt2++;
                            StringBuilder sb = new StringBuilder();
                            foreach(string s in ActiveCallList)
                            {
                                sb.Append(s + ", ");
                            }
                            callList.Add (sb.ToString());
                            results.Append("<div usecase='" + cnt2 + "' onmouseover='showThis(1,this," + cnt2 + ")' onmouseout='showThis(0,this)' class='componentItemsText'>");
							results.Append("[" + cnt2 + "]</div>");
                        }
                        // One line per data row, giving the data name and then four icons in C, R,
                        // U, D order.
                        row2 = (ArrayList) accessHash[getKey(role.Guid.ToString(), component.Guid.ToString())];
                        foreach (object o in row2)
                        {
                            row = (string[]) o;

							results.Append ("<div class='accesscontrolItems'>");
                            // Slot 4 was encoded when the row was built, so it is appended here
                            // without a second EncodeHtml.
                            results.Append(row[4] + "<BR />");
	
                            // The letter itself means unconditional (green, hover args -1,-1), ""
                            // means not granted (plain icon), and anything else is a condition
                            // number shown in red and passed to showMe.
                            if(row [0] == "C")
                                results.Append ("<img src='C_green_.gif' cond='0' onmouseover='showMe(1,this,-1,-1)' onmouseout='showMe(0,this)' />");
                            else if (row[0] == "")
                                results.Append ("<img src='C.gif' cond='0' usecase='0' />");
                            else
                                results.Append ("<img src='C_red_.gif' cond='" + row[0] + "' onmouseover='showMe(1,this," + row[0] + ",-1)' onmouseout='showMe(0,this)' />");
   
                            if(row [1] == "R")
                                results.Append ("<img src='R_green_.gif' cond='0' onmouseover='showMe(1,this,-1,-1)' onmouseout='showMe(0,this)' />");
                            else if (row[1] == "")
                                results.Append ("<img src='R.gif' cond='0' usecase='0' />");
                            else
                                results.Append ("<img src='R_red_.gif' cond='" + row[1] + "' onmouseover='showMe(1,this," + row[1] + ",-1)' onmouseout='showMe(0,this)' />");

                            if(row [2] == "U")
                                results.Append ("<img src='U_green_.gif' cond='0' onmouseover='showMe(1,this,-1,-1)' onmouseout='showMe(0,this)' />");
                            else if (row[2] == "")
                                results.Append ("<img src='U.gif' cond='0' usecase='0' />");
                            else
                                results.Append ("<img src='U_red_.gif' cond='" + row[2] + "' onmouseover='showMe(1,this," + row[2] + ",-1)' onmouseout='showMe(0,this)' />");
  
                            if(row [3] == "D")
                                results.Append ("<img src='D_green_.gif' cond='0' onmouseover='showMe(1,this,-1,-1)' onmouseout='showMe(0,this)' />");
                            else if (row[3] == "")
                                results.Append ("<img src='D.gif' cond='0' usecase='0' />");
                            else
                                results.Append ("<img src='D_red_.gif' cond='" + row[3] + "' onmouseover='showMe(1,this," + row[3] + ",-1)' onmouseout='showMe(0,this)' />");

							results.Append("</div>");
                        }

						results.Append("</td>");
                    }
                    else
						results.Append("<td class='componentItems'>&#160;</td>");
                }

                results.Append("</tr>");
                // Object rows are labelled "component : object" so objects with the same name
                // under different components can be told apart.
                foreach (Object obj in component.Objects)
                {
                    results.Append("<tr class='accessRow'>");
                    results.Append("<td class='componentElements'>");
                    results.Append("<span class='objectItem'>"+ EncodeHtml (component.getSingleLineDisplayName(MAX_COLUMN_WIDTH)) +
                        " : </span>"+ EncodeHtml (obj.getSingleLineDisplayName(MAX_COLUMN_WIDTH)) +"</td>");
                    foreach (Role role in roleList)
                    {
                        if (accessHash[getKey(role.Guid.ToString(),obj.Guid.ToString())] != null)
                        {
							results.Append("<td class='componentItemsHilite'>");
							results.Append("<div style='height: 3px; font-size: 0px; line-height: 0px; background-color: #ffff00;'>");
							results.Append("<!-- -->");
							results.Append("</div>");
							results.Append("<br />");

							// Same footnote logic as component cells, continuing the shared cnt2
							// count.
							ArrayList ActiveCallList = tm.ApplicationUseCasesGroup.FindSupportingCalls (role, obj);
                            if(ActiveCallList.Count > 0)
                            {
                                cnt2++;
                                StringBuilder sb = new StringBuilder();
                                foreach(string s in ActiveCallList)
                                {
                                    sb.Append(s + ", ");
                                }
                                callList.Add (sb.ToString());
								results.Append("<div usecase='" + cnt2 + "' onmouseover='showThis(1,this," + cnt2 + ")' onmouseout='showThis(0,this)' class='componentItemsText'>");
								results.Append("[" + cnt2 + "]</div>");
                            }

							results.Append("</td>");
						}
						else
							results.Append("<td class='componentItems'>&#160;</td>");
                    }


					results.Append("</tr>");
                }
            }

            results.Append("</table></div> <br /> <div><img src='legend_CACM.gif' /></div><br /><br />");
            results.Append("<div class='conditionList'><b>Conditions:</b><br />");

            int c = 0;
            // Conditions are numbered from 1 in the order cond was handed out during hashing.
            foreach (string s in conditionList)
            {
                c++;
                results.Append("<span class='numSpan'>" + c +
                    ":</span><div class='conditions' id='condition_" + c.ToString () + "'>"+ EncodeHtml (s) +"</div>");
            }
            
            results.Append("</div><br /><br />");
             results.Append("<div class='itemList'><div id='itemTitle'><b>Calls:</b></div>");
             
             c = 0;
             foreach(string s in callList)
             {
                 c++;
                 // Each callList entry ends with ", ", which Substring removes. Entries are only
                 // added when a call list is non-empty, so every entry is long enough to trim.
                 results.Append("<span class='numSpan'>[" + c + "]</span><div class='itemListitem' id='item_" + c + "'>");
                 results.Append (EncodeHtml(s.Substring (0, s.Length -2)) + "</div>");
             }

            results.Append ("</div><div id='msg'></div>");
            results.Append("<img src='column_header_bg.gif' width='0' height='0' />");
            results.Append("<img src='wave_bg1.jpg' width='0' height='0' />");
            results.Append("<img src='row_header_bg.gif' width='0' height='0' />");
            results.Append("<img src='cell_hilite_bg.jpg' width='0' height='0' />");
            results.Append("</body></html>");
            return results.ToString();

        }
        
        #endregion
        
        #region Service-Object

        /// <summary>
        /// This method generates the service-object access matrix.
        /// </summary>
        public string GenerateSOM(ThreatModel tm)
        {
            // The service-object matrix is driven by the calls inside the use cases rather than by
            // data access. Each cell lists the actions a role performs on a component, object or
            // external dependency. A cell turns red when the target's own role list does not
            // include that role.
            ArrayList roleList = new ArrayList();
            ArrayList componentList = new ArrayList();
            ArrayList objectList = new ArrayList();
            ArrayList externalDependencyList = new ArrayList();
            // Maps getKey(role GUID, target GUID) to the call.Action values in the order met. The
            // same action met twice appears twice.
            Hashtable accessHash = new Hashtable();
            TMBaseObject obj;
            string key, htmlVal;
            ArrayList objFuncs;
            StringBuilder results = new StringBuilder();
			bool unauthorizedAccess = false;

            // prepared hashtable for ACM
            foreach (ApplicationUseCase appUseCase in tm.ApplicationUseCasesGroup.Collection)
            {
                foreach (Call call in appUseCase.Calls)
                {
                    // Calls with no target add nothing, and their roles do not join roleList here.
                    if (call.Component != null)
                    {
                        obj = call.Component;
                        foreach (Role role in call.Roles)
                        {
                            key = getKey(role.Guid.ToString(), obj.Guid.ToString());
                            if (accessHash[key] != null)
                            {
                                // The stored list is appended to in place. Removing and re-adding
                                // puts the same list back under the key.
                                objFuncs = (ArrayList) accessHash[key];
                                objFuncs.Add (call.Action);
                                accessHash.Remove (key);
                                accessHash.Add (key, objFuncs);
                            }
                            else{
                                objFuncs = new ArrayList();
                                objFuncs.Add (call.Action);
                                accessHash.Add (key, objFuncs);
                            }
                            if (! roleList.Contains(role))
                                roleList.Add(role);
                        }
                        if (call.Component is Component)
                        {
                            if (! componentList.Contains (call.Component))
                                componentList.Add (call.Component);
                        }
                        if (call.Component is Object)
                        {
                            if (! objectList.Contains (call.Component))
                                objectList.Add (call.Component);
                        }
                        // External dependency rows come from this list, in order of first call.
                        // Component and object rows come from ComponentsGroup instead.
                        if (call.Component is ExternalDependency)
                        {
                            if (! externalDependencyList.Contains (call.Component))
                                externalDependencyList.Add (call.Component);
                        }
                    }
                }
            }
            // Adds all defined roles so each one has a column even if it makes no calls.
            foreach (UserRole role in tm.ApplicationDecompositionGroup.RolesGroup.UserRolesGroup.Collection)
            {
                if (! roleList.Contains(role))
                    roleList.Add(role);
            }
            foreach (ServiceRole role in tm.ApplicationDecompositionGroup.RolesGroup.ServiceRolesGroup.Collection)
            {
                if (! roleList.Contains(role))
                    roleList.Add(role);
            }

            ArrayList uRoleList = new ArrayList();
            ArrayList sRoleList = new ArrayList();
              foreach (Role role in roleList)
              {
                  // Same rule as the other matrices: any other Role subtype aborts with the error
                  // page.
                  if (role is UserRole)
                      uRoleList.Add(role) ;
                  else if (role is ServiceRole)
                      sRoleList.Add(role) ;
                  else
                      return "<H1>Error occured while sorting roles.</H1>";
              }

            // User roles come first again, matching the header colspans below.
            IComparer comparer = new ObjectNameComparer();
            uRoleList.Sort(comparer);
            sRoleList.Sort(comparer);
            roleList .Clear();
            foreach (Role role in uRoleList)
                roleList.Add (role);
            foreach (Role role in sRoleList)
                roleList.Add (role);
            
            int headerWidth = 130;
            int cellWidth = 120;
            ArrayList useCaseList = new ArrayList();
            // Use case footnote counter shared by component, object and external dependency rows,
            // in step with useCaseList.
            int cnt = 0;

            results.Append("<?xml version='1.0' encoding='utf-8' ?>");
            results.Append("<html>");
            results.Append("<head>");
            results.Append("<title></title>");
            results.Append("<script src='functions.js' language='javascript'></script>");
            results.Append("<link rel='stylesheet' type='text/css' href='styles.css' />");
            results.Append("</head>");
            results.Append("<body>");
            results.Append("<div class='matrixTitle'>");
            results.Append("<img src='SOM_header.jpg' />");
            results.Append("</div>");
            results.Append("<br />");
            results.Append("<div id='extra'>");
            results.Append("<table border='0' cellpadding='0' cellspacing='0' id='mainTbl'>");
            results.Append("<tr>");
            results.Append("<td style='background-color: #f7f7f7;'>");
            results.Append("</td>");
            results.Append("<td colspan='" + uRoleList.Count + "' class='rolesHeader'>");
            results.Append("<img src='userrole_icon.jpg' align='absmiddle' />User Roles</td>");
            results.Append("<td colspan='" + sRoleList.Count + "' style='border-left: 1px solid #FFFFFF;' class='rolesHeader'>");            
            results.Append("<img src='servicerole_icon.jpg' align='absmiddle' />Service Roles</td>");
            results.Append("</tr>");
            results.Append("<tr class='roleTitles'>");
			results.Append("<td id='dataHeader' width='"+ headerWidth +"'>");
			results.Append("<img src='component_icon.jpg' align='absmiddle' />Components</td>");
            foreach (Role role in roleList)
            {
                results.Append("<td width='"+ cellWidth +"'>"+ EncodeHtml (role.getSingleLineDisplayName(MAX_COLUMN_WIDTH)) +"</td>");
            }
            results.Append("</tr>");
            foreach (Component component in tm.ApplicationDecompositionGroup.ComponentsGroup.Collection)
            {
				results.Append("<tr class='accessRow'>");
                results.Append("<td class='componentElements'>" + EncodeHtml(component.getSingleLineDisplayName(MAX_COLUMN_WIDTH)) + "</td>");
                foreach (Role role in roleList)
                {
                    // A role with recorded calls on this component gets a list of its actions.
                    // Other roles get a blank cell.
                    if (accessHash[getKey(role.Guid.ToString(),component.Guid.ToString())] != null)
                    {
                        htmlVal = "";
                        objFuncs = (ArrayList) accessHash[getKey(role.Guid.ToString(),component.Guid.ToString())];
                        // Actions are numbered from 1 for display, while objFuncs is read at i-1.
                        // Two actions "Read" and "Save" print as "1. Read" and "2. Save".
                        for (int i = 1; i <= objFuncs.Count; i++)
                        {
                            // Supporting use cases are looked up per action. A match gets the next
                            // cnt and a hover to footnote [cnt], while an action with no match
                            // shows usecase='0'.
                            ArrayList ActiveUseCaseList = tm.ApplicationUseCasesGroup.FindSupportingUseCases (role, objFuncs[i-1].ToString(), component);
                            if(ActiveUseCaseList.Count > 0)
                            {
                                cnt ++;
                                string strUseCaseList = "";
                                foreach(string s in ActiveUseCaseList)
                                {
                                    strUseCaseList += (s + ", ");
                                }
                                useCaseList.Add (strUseCaseList);
                                htmlVal += ("<div class='usecaseItems' onmouseover='showThis(1,this,"+ cnt + ")' onmouseout='showThis(0,this)' " +
                                    "usecase='[" + cnt + "]'>"+ i +". "+ EncodeHtml (objFuncs[i-1].ToString()) +"</div>");
                            }
                            else
                                htmlVal += ("<div class='usecaseItems' usecase='0'>" + i +". "+ EncodeHtml (objFuncs[i-1].ToString()) +"</div>");
                        }
                        // The role is checked against the component's own role list. Calls by
                        // roles not on it get the red cell class and set unauthorizedAccess, which
                        // adds a warning under the table.
                        if (component.Roles.Contains(role))
                        {
							results.Append("<td class='componentItemsHiliteSOM'>");
							results.Append("<div style='height: 3px; font-size: 0px; line-height: 0px; background-color: #ffff00;'>");
							results.Append("<!-- -->");
							results.Append("</div><br />");
                            results.Append(htmlVal + "</td>");
                        }
                        else
                        {
							results.Append("<td class='componentItemsHiliteUnathorized'>");
							results.Append("<div style='height: 3px; font-size: 0px; line-height: 0px; background-color: #c60101;'>");
							results.Append("<!-- -->");
							results.Append("</div>");
							results.Append("<br />");
                            results.Append(htmlVal + "</td>");
							unauthorizedAccess = true;
                        }

                    }
                    else
                        results.Append("<td class='componentItems'>&#160;</td>");
                }
                results.Append("</tr>");
                // Object rows repeat the component logic, but the check is against the object's
                // own Roles.
                foreach (Object o in component.Objects)
                {
                    results.Append("<tr class='accessRow'>");
					results.Append("<td class='componentElements'><span class='objectItem'>"+
                        EncodeHtml(component.getSingleLineDisplayName(MAX_COLUMN_WIDTH)) + " : </span>"+ 
                        EncodeHtml (o.getSingleLineDisplayName(MAX_COLUMN_WIDTH)) + "</td>");
                    foreach (Role role in roleList)
                    {
                        if (accessHash[getKey(role.Guid.ToString(),o.Guid.ToString())] != null)
                        {
                            htmlVal = "";
                            objFuncs = (ArrayList) accessHash[getKey(role.Guid.ToString(),o.Guid.ToString())];
                            for (int i = 1; i <= objFuncs.Count; i++)
                            {
                                ArrayList ActiveUseCaseList = tm.ApplicationUseCasesGroup.FindSupportingUseCases (role, objFuncs[i-1].ToString(), o);
                                if(ActiveUseCaseList.Count > 0)
                                {
                                    cnt ++;
                                    string strUseCaseList = "";
                                    foreach(string s in ActiveUseCaseList)
                                    {
                                        strUseCaseList += (s + ", ");
                                    }
                                    useCaseList.Add (strUseCaseList);
                                    htmlVal += ("<div class='usecaseItems' onmouseover='showThis(1,this,"+ cnt + ")' onmouseout='showThis(0,this)' usecase='[" + cnt+ "]'>"+ i +". "+ EncodeHtml (objFuncs[i-1].ToString()) +"</div>");
                                }
                                else
                                    htmlVal += ("<div class='usecaseItems' usecase='0'>" + i +". "+ EncodeHtml (objFuncs[i-1].ToString()) +"</div>");
                            }
                            // An object is checked against its own role list, not the list of the
                            // component that holds it.
                            if (o.Roles.Contains(role))
                            {
								results.Append("<td class='componentItemsHiliteSOM'>");
								results.Append("<div style='height: 3px; font-size: 0px; line-height: 0px; background-color: #ffff00;'>");
								results.Append("<!-- -->");
								results.Append("</div><br />");
								results.Append(htmlVal + "</td>");
                            }
                            else
                            {
								results.Append("<td class='componentItemsHiliteUnathorized'>");
								results.Append("<div style='height: 3px; font-size: 0px; line-height: 0px; background-color: #c60101;'>");
								results.Append("<!-- -->");
								results.Append("</div>");
								results.Append("<br />");
								results.Append(htmlVal + "</td>");
								unauthorizedAccess = true;
							}
                        }
                        else
							results.Append("<td class='componentItems'>&#160;</td>");
                    }
                    results.Append("</tr>");
                }
            }
            // External dependencies are written after all components. Their cells are always
            // yellow, since no role list is checked for them.
            foreach (ExternalDependency dependency in externalDependencyList)
            {
				results.Append("<tr class='accessRow'>");
				results.Append("<td class='componentElements'><span class='objectItem'>[ED]</span> " + EncodeHtml(dependency.getSingleLineDisplayName(MAX_COLUMN_WIDTH)) + "</td>");
                foreach (Role role in roleList)
                {
                    if (accessHash[getKey(role.Guid.ToString(),dependency.Guid.ToString())] != null)
                    {
                        htmlVal = "";
                        objFuncs = (ArrayList) accessHash[getKey(role.Guid.ToString(),dependency.Guid.ToString())];
                        for (int i = 1; i <= objFuncs.Count; i++)
                        {
                            ArrayList ActiveUseCaseList = tm.ApplicationUseCasesGroup.FindSupportingUseCases (role, objFuncs[i-1].ToString(), dependency);
                            if(ActiveUseCaseList.Count > 0)
                            {
                                cnt ++;
                                string strUseCaseList = "";
                                foreach(string s in ActiveUseCaseList)
                                {
                                    strUseCaseList += (s + ", ");
                                }
                                useCaseList.Add (strUseCaseList);
                                htmlVal += ("<div class='usecaseItems' onmouseover='showThis(1,this,"+ cnt + ")' onmouseout='showThis(0,this)' " +
                                    "usecase='[" + cnt + "]'>"+ i +". "+ EncodeHtml (objFuncs[i-1].ToString()) +"</div>");
                            }
                            else
                                htmlVal += ("<div class='usecaseItems' usecase='0'>" + i +". "+ EncodeHtml (objFuncs[i-1].ToString()) +"</div>");
                        }
						results.Append("<td class='componentItemsHiliteSOM'>");
						results.Append("<div style='height: 3px; font-size: 0px; line-height: 0px; background-color: #ffff00;'>");
						results.Append("<!-- -->");
						results.Append("</div><br />");
						results.Append(htmlVal + "</td>");
                    }
                    else
						results.Append("<td class='componentItems'>&#160;</td>");
                }
				results.Append("</tr>");
            }

            results.Append("</table></div> <br /> <div><img src='legend_SOM.gif' /></div><br />");

			// One red cell anywhere on the page is enough to show the banner once. Otherwise an
			// empty div takes its place.
			if(unauthorizedAccess)
			{
				results.Append("<div class='unathorizedaction'>** UNAUTHORIZED ACTION ** Please verify the Access Control on the Component.</div>");
			}
			else
			{
				results.Append("<div> </div>");
			}

			results.Append ("<br /><br />");
            results.Append("<div class='itemList'>");
            results.Append("<div id='itemTitle'>");
            results.Append ("<b>Use Cases:</b></div>");
            int c = 0;
            foreach(string s in useCaseList)
            {
                c++;
                results.Append("<span class='numSpan'>[" + c + "]</span><div class='itemListitem' id='item_" + c +"'>");
                // Each entry ends with ", ", which is dropped before printing. Entries are only
                // added for non-empty use case lists.
                results.Append (EncodeHtml (s.Substring(0, s.Length -2)) + "</div>");
            }
			results.Append("</div><br />");
            results.Append("<div id='msg'></div>");
            results.Append("<img src='column_header_bg.gif' width='0' height='0' />");
            results.Append("<img src='wave_bg1.jpg' width='0' height='0' />");
            results.Append("<img src='row_header_bg.gif' width='0' height='0' />");
            results.Append("<img src='cell_hilite_bg.jpg' width='0' height='0' />");
            results.Append("</body></html>");
            return results.ToString();
        }

        #endregion

        #region Component Profile

        /// <summary>
        /// This method generates the profile of a component or object.
        /// </summary>
        public string GenerateComponentProfile (ThreatModel tm, TMBaseObject component)
        {
            // Profiles one component or object by scanning every call in every use case. It
            // collects the roles that call the item, the components or objects that call it, and
            // the items it calls, each with the roles and data seen. It then writes a description
            // and ACL table followed by three tables.
            StringBuilder results = new StringBuilder();
            Hashtable callingRoleHash = new Hashtable();
            ArrayList callingRoleArray = new ArrayList();
            Hashtable callingComponentHash = new Hashtable();
            ArrayList callingComponentArray = new ArrayList();
            Hashtable invComponentHash = new Hashtable();
            ArrayList invComponentArray = new ArrayList();
            // Hash keys are a GUID string with a one-digit suffix. For example, "<guid>" + 1
            // becomes "<guid>1". For invoked items, 1 is data received, 2 is data sent, 4 is roles
            // on impersonating calls and 5 is roles on the other calls. For callers, 1 is what the
            // caller sent, 2 is what it received and 3 is its roles.
            ArrayList tempArr;

            int cnt = 0;

            // Only Component and Object are profiled. Any other item gets an empty string, and the
            // casts further down rely on this check.
            if (!(component is Component || component is Object))
                return "";

            // Calls are read in use case order, so each list keeps the order in which entries
            // first appear.
            foreach (ApplicationUseCase appUseCase in tm.ApplicationUseCasesGroup.Collection)
            {
                foreach (Call call in appUseCase.Calls)
                {

                    // The item is the caller, so the called item is collected under "Invoked
                    // Components". A call with no target adds no row.
                    if (call.Caller == component && call.Component != null)
                    {
                        if (! invComponentArray.Contains (call.Component))
                            invComponentArray.Add(call.Component);
                        // Each suffix key follows one pattern: take the stored list or start a new
                        // one, add items not yet in it, then remove the key and add it back, since
                        // Hashtable.Add throws on a duplicate key.
                        if (invComponentHash[call.Component.Guid.ToString()+1] != null)
                        {
                            tempArr = (ArrayList) invComponentHash[call.Component.Guid.ToString()+1];
                            invComponentHash.Remove(call.Component.Guid.ToString()+1);
                        }
                        else
                            tempArr = new ArrayList();
                        foreach (ApplicationData data in call.DataRecieved)
                        {
                            if (! tempArr.Contains (data))
                                tempArr.Add(data);
                        }
                        invComponentHash.Add(call.Component.Guid.ToString()+1, tempArr);

                        if (invComponentHash[call.Component.Guid.ToString()+2] != null)
                        {
                            tempArr = (ArrayList) invComponentHash[call.Component.Guid.ToString()+2];
                            invComponentHash.Remove(call.Component.Guid.ToString()+2);
                        }
                        else
                            tempArr = new ArrayList();
                        foreach (ApplicationData data in call.DataSent )
                        {
                            if (! tempArr.Contains (data))
                                tempArr.Add(data);
                        }
                        invComponentHash.Add(call.Component.Guid.ToString()+2, tempArr);

                        // Roles on calls marked Impersonate go in the "Impersonated Roles" column.
                        // Roles on all other calls go in "Delegated Role".
                        if (call.Authorization == EnumAuthorization.Impersonate)
                        {
                            if (invComponentHash[call.Component.Guid.ToString()+4] != null)
                            {
                                tempArr = (ArrayList) invComponentHash[call.Component.Guid.ToString()+4];
                                invComponentHash.Remove(call.Component.Guid.ToString()+4);
                            }
                            else
                                tempArr = new ArrayList();
                            foreach (Role role in call.Roles)
                            {
                                if (! tempArr.Contains (role))
                                    tempArr.Add(role);
                            }
                            invComponentHash.Add(call.Component.Guid.ToString()+4, tempArr);
                        }
                        else
                        {
                            if (invComponentHash[call.Component.Guid.ToString()+5] != null)
                            {
                                tempArr = (ArrayList) invComponentHash[call.Component.Guid.ToString()+5];
                                invComponentHash.Remove(call.Component.Guid.ToString()+5);
                            }
                            else
                                tempArr = new ArrayList();
                            foreach (Role role in call.Roles)
                            {
                                if (! tempArr.Contains (role))
                                    tempArr.Add(role);
                            }
                            invComponentHash.Add(call.Component.Guid.ToString()+5, tempArr);
                        }
                    }

                    // Calls aimed at this item feed both the Calling Roles and Calling Components
                    // sections.
                    if (call.Component == component)
                    {
                        // Every role on the call counts as a calling role, including when the
                        // caller is a component or object.
                        foreach (Role role in call.Roles)
                        {

                            if (! callingRoleArray.Contains (role))
                                callingRoleArray.Add(role);
                            if (callingRoleHash[role.Guid.ToString()+1] != null)
                            {
                                tempArr = (ArrayList) callingRoleHash[role.Guid.ToString()+1];
                                callingRoleHash.Remove(role.Guid.ToString()+1);
                            }
                            else
                                tempArr = new ArrayList();
                            foreach (ApplicationData data in call.DataSent)
                            {
                                if (! tempArr.Contains (data))
                                    tempArr.Add(data);
                            }
                            callingRoleHash.Add(role.Guid.ToString()+1, tempArr);

                            if (callingRoleHash[role.Guid.ToString()+2] != null)
                            {
                                tempArr = (ArrayList) callingRoleHash[role.Guid.ToString()+2];
                                callingRoleHash.Remove(role.Guid.ToString()+2);
                            }
                            else
                                tempArr = new ArrayList();
                            foreach (ApplicationData data in call.DataRecieved)
                            {
                                if (! tempArr.Contains (data))
                                    tempArr.Add(data);
                            }
                            callingRoleHash.Add(role.Guid.ToString()+2, tempArr);
                        }

                        // Callers that are not roles are listed as calling components. The call's
                        // roles are kept per caller under suffix 3.
                        if (!(call.Caller is Role))
                        {
                            if (! callingComponentArray.Contains (call.Caller))
                                callingComponentArray.Add(call.Caller);
                            if (callingComponentHash[call.Caller.Guid.ToString()+3] != null)
                            {
                                tempArr = (ArrayList) callingComponentHash[call.Caller.Guid.ToString()+3];
                                callingComponentHash.Remove(call.Caller.Guid.ToString()+3);
                            }
                            else
                                tempArr = new ArrayList();
                            foreach (Role role in call.Roles)
                            {
                                if (! tempArr.Contains (role))
                                    tempArr.Add(role);
                            }
                            callingComponentHash.Add(call.Caller.Guid.ToString()+3, tempArr);

                            if (callingComponentHash[call.Caller.Guid.ToString()+1] != null)
                            {
                                tempArr = (ArrayList) callingComponentHash[call.Caller.Guid.ToString()+1];
                                callingComponentHash.Remove(call.Caller.Guid.ToString()+1);
                            }
                            else
                                tempArr = new ArrayList();
                            foreach (ApplicationData data in call.DataSent)
                            {
                                if (! tempArr.Contains (data))
                                    tempArr.Add(data);
                            }
                            callingComponentHash.Add(call.Caller.Guid.ToString()+1, tempArr);

                            if (callingComponentHash[call.Caller.Guid.ToString()+2] != null)
                            {
                                tempArr = (ArrayList) callingComponentHash[call.Caller.Guid.ToString()+2];
                                callingComponentHash.Remove(call.Caller.Guid.ToString()+2);
                            }
                            else
                                tempArr = new ArrayList();
                            foreach (ApplicationData data in call.DataRecieved)
                            {
                                if (! tempArr.Contains (data))
                                    tempArr.Add(data);
                            }
                            callingComponentHash.Add(call.Caller.Guid.ToString()+2, tempArr);
                        }
                    }

                }
            }

            results.Append("<?xml version='1.0' encoding='utf-8' ?>");
            results.Append("<html>");
            results.Append("<head>");
            results.Append("<title></title>");
            results.Append("<script src='functions.js' language='javascript'></script>");
            results.Append("<link rel='stylesheet' type='text/css' href='styles.css' />");            
            results.Append("</head>");
            results.Append("<body>");            
            results.Append("<div class='matrixTitle'>");
            results.Append("<img src='CP_header.jpg' />");            
            results.Append("</div>");
            results.Append("<table cellpadding='0' cellspacing='1' class='compDesc'>");
            results.Append("<tr>");
			results.Append("<td width='130'>");
			results.Append("<b>Component Name:</b></td>");
			results.Append("<td>");
            results.Append (EncodeHtml(component.Name) + "</td></tr>");
            
            // The Component and Object branches write the same rows. Each is cast to its own type
            // to read Description and Roles.
            if( component is BranoRex.Torpedo2.TMObjectModel.Component)
            {
                results.Append("<tr><td><b>Description:</b></td><td>" +
                    EncodeHtml(((Component) component).Description) + "</td></tr>");
            
                results.Append("<tr><td><b>ACL:</b></td><td>");
                int cnt2 = 0;
                foreach (Role role in ((Component) component).Roles)
                {
					// The pre-increment numbers the list from 1: the first role prints as "1.
					// name".
					results.Append("<div class='aclRoles'>" + ++cnt2 + ". " + EncodeHtml(role.Name) + "</div>");
				}

                results.Append ("</td></tr></table>");
            }
            else
            {
                results.Append("<tr><td><b>Description:</b></td><td>" +
                    EncodeHtml(((Object) component).Description) + "</td></tr>");
            
                results.Append("<tr><td><b>ACL:</b></td><td>");
                int cnt2 = 0;
                foreach (Role role in ((Object) component).Roles)
                {
					results.Append("<div class='aclRoles'>" + ++cnt2 + ". " + EncodeHtml(role.Name) + "</div>");                    
                }

                results.Append ("</td></tr></table>");
            }
            results.Append("<br />");
			results.Append("<div class='componentProfileHeaders'>");
			results.Append("<img src='userrole_icon2.jpg' align='absmiddle' />Calling Roles");
			results.Append("</div>");

            // The section heading is always written, but the table opens only when there are rows.
            // The matching close at the end uses the same test.
            if (callingRoleArray.Count > 0)
            {
                results.Append("<table cellpadding='0' cellspacing='1' class='compDesc' id='callingRolesInfo'>");
                results.Append("<tr class='infoheaders'>");
                results.Append("<td width='130'>");
                results.Append("&#160;</td>");
                results.Append("<td width='200' style='background-color: #eff7f7;'>");
                results.Append("Data Received</td>");
                results.Append("<td style='background-color: #eff7f7;'>");
                results.Append("Data Sent</td>");
                results.Append("</tr>");
            }
            foreach (Role role in callingRoleArray)
            {
                results.Append("<tr><td style='background-color: #eaf0f6;'>" + EncodeHtml(role.Name) + "</td>");
                // Suffix 1, the data the caller sent, is printed in the Data Received column.
                // Suffix 2, the data it received, goes under Data Sent.
                tempArr = (ArrayList)  callingRoleHash[role.Guid.ToString()+1];
                results.Append("<td>");
                
                int cnt2 = 0;
                if (tempArr != null )
                {
                    foreach (ApplicationData data in tempArr)
                        results.Append("<div class='aclRoles'>" + ++cnt2 + ". " +  EncodeHtml(data.Name) + "</div>");                        
                }
                
                results.Append("</td>");

                tempArr = (ArrayList)  callingRoleHash[role.Guid.ToString()+2];
                results.Append("<td>");
                cnt2 = 0;
                if (tempArr != null )
                {
                    foreach (ApplicationData data in tempArr)
                        results.Append("<div class='aclRoles'>" + ++cnt2 + ". " +  EncodeHtml(data.Name) + "</div>");
                }
                results.Append("</td></tr>");
            }
            if (callingRoleArray.Count > 0)
                results.Append("</table>");

			results.Append("<div class='componentProfileHeaders'>");
			results.Append("<img src='component_icon.jpg' align='absmiddle' />Calling Components");
			results.Append("</div>");
            
            if (callingComponentArray.Count > 0)
            {
                results.Append("<table cellpadding='0' cellspacing='1' class='compDesc' id='callingComponentsInfo'>");
                results.Append("<tr>");
                results.Append("<td width='130'>");
                results.Append("&#160;</td>");
                results.Append("<td width='200' style='background-color: #eff7f7;'>");
                results.Append("Roles</td>");
                results.Append("<td style='background-color: #eff7f7;'>");
                results.Append("Data Received</td>");
                results.Append("<td style='background-color: #eff7f7;'>");
                results.Append("Data Sent</td>");
                results.Append("</tr>");
            }
            foreach (TMBaseObject comp  in callingComponentArray)
            {                
                results.Append("<tr><td style='background-color: #eaf0f6;'>" + EncodeHtml(comp.Name) + "</td>");
                // Column order is roles (suffix 3), then Data Received (suffix 1), then Data Sent
                // (suffix 2), matching the headers above.
                tempArr = (ArrayList)  callingComponentHash[comp.Guid.ToString()+3];
                results.Append("<td>");
                int cnt2 = 0;
                if (tempArr != null )
                {
                    foreach (Role role in tempArr)
                        results.Append("<div class='aclRoles'>" + ++cnt2 + ". " +  EncodeHtml(role.Name) + "</DIV>");
                }
                results.Append("</td>");
                tempArr = (ArrayList)  callingComponentHash[comp.Guid.ToString()+1];
                results.Append("<td>");
                cnt2 = 0;
                if (tempArr != null )
                {
                    foreach (ApplicationData data in tempArr)
                        results.Append("<div class='aclRoles'>" + ++cnt2 + ". " + EncodeHtml(data.Name) + "</DIV>");
                }
                results.Append("</td>");

                tempArr = (ArrayList)  callingComponentHash[comp.Guid.ToString()+2];
                results.Append("<td>");
                cnt2 = 0;
                if (tempArr != null )
                {
                    foreach (ApplicationData data in tempArr)
                        results.Append("<div class='aclRoles'>" + ++cnt2 + ". " + EncodeHtml(data.Name) + "</DIV>");
                }

                results.Append("</td></tr>");
            }
            if (callingComponentArray.Count > 0)
                results.Append("</table>");

			results.Append("<div class='componentProfileHeaders'>");
			results.Append("<img src='component_icon.jpg' align='absmiddle' />Invoked Components");
			results.Append("</div>");
                        
            if (invComponentArray.Count > 0)
            {
                results.Append("<table cellpadding='0' cellspacing='1' class='compDesc' id='invokedComponentsInfo'>");
                results.Append("<tr>");
                results.Append("<td width='130'>");
                results.Append("&#160;</td>");
                results.Append("<td width='150' style='background-color: #eff7f7;'>");
                results.Append("Impersonated Roles</td>");
                results.Append("<td style='background-color: #eff7f7;'>");
                results.Append("Delegated Role</td>");
                results.Append("<td style='background-color: #eff7f7;'>");
                results.Append("Data Received</td>");
                results.Append("<td style='background-color: #eff7f7;'>");
                results.Append("Data Sent</td>");
                results.Append("</tr>");
            }
            foreach (TMBaseObject comp  in invComponentArray)
            {       
                results.Append("<tr><td style='background-color: #eaf0f6;'>"+ EncodeHtml(comp.Name) +"</td>");

                // Column order follows the headers: impersonated roles (4), delegated roles (5),
                // Data Received (1), Data Sent (2).
                tempArr = (ArrayList)  invComponentHash[comp.Guid.ToString()+4];
                results.Append("<td>");
                // cnt is set back to 0 before each list, so every cell numbers its entries from 1.
                cnt = 0;
                if (tempArr != null )
                {
                    foreach (Role role in tempArr)
                        results.Append("<div class='aclRoles'>" + ++cnt + ". " +  EncodeHtml(role.Name) + "</DIV>");
                }
                results.Append("</td>");

                tempArr = (ArrayList)  invComponentHash[comp.Guid.ToString()+5];
                results.Append("<td>");
                cnt = 0;
                if (tempArr != null )
                {
                    foreach (Role role in tempArr)
                        results.Append("<div class='aclRoles'>" + ++cnt + ". " +  EncodeHtml(role.Name) + "</DIV>");
                }
                results.Append("</td>");

                tempArr = (ArrayList)  invComponentHash[comp.Guid.ToString()+1];
                results.Append("<td>");
                cnt = 0;
                if (tempArr != null )
                {
                    foreach (ApplicationData data in tempArr)
                        results.Append(++cnt + ". " +EncodeHtml (data.Name) + "<BR />");
                }
                results.Append("</td>");

                tempArr = (ArrayList)  invComponentHash[comp.Guid.ToString()+2];
                results.Append("<td>");
                cnt = 0;
                if (tempArr != null )
                {
                    foreach (ApplicationData data in tempArr)
                        results.Append("<div class='aclRoles'>" + ++cnt + ". " +  EncodeHtml(data.Name) + "</DIV>");
                }
                results.Append("</td></tr>");
            }
            if (invComponentArray.Count > 0)
                results.Append("</table>");
			
            results.Append("<img src='column_header_bg.gif' width='0' height='0' />");
            results.Append("<img src='wave_bg1.jpg' width='0' height='0' />");
            results.Append("<img src='row_header_bg.gif' width='0' height='0' />");
            results.Append("<img src='cell_hilite_bg.jpg' width='0' height='0' />");			
            results.Append ("</body></html>");

            return results.ToString();
        }

        #endregion

        /// <summary>
        /// Joins the two GUID strings with an underscore: role "a" and data "b" give "a_b". GUID
        /// text uses hyphens, not underscores, so two different pairs cannot produce the same key.
        /// </summary>
        private string getKey(string colID, string rowID)
		{
			return colID+"_"+rowID;
		}

		/// <summary>
		/// Collects the mitigations assigned to every confidentiality, integrity and availability
		/// threat into a SortedArrayList. It then prints them in sorted order, one table row each,
		/// with the item's Count in bold after its name.
		/// </summary>
		public string GenerateMitigationPriorityList (ThreatModel tm)
		{
			StringBuilder results = new StringBuilder();
			SortedArrayList mitigationList = new SortedArrayList();
			foreach (ConfidentialityThreat threat in tm.Threats.ConfidentialityThreats.Collection)
			{
				foreach (MitigationAssignment m in threat.Mitigations)
				{
					// The same mitigation can be added once for each threat it is assigned to.
					mitigationList.Add(m.Mitigation);
				}
			}

			foreach (IntegrityThreat threat in tm.Threats.IntegrityThreats.Collection)
			{
				foreach (MitigationAssignment m in threat.Mitigations)
				{
					mitigationList.Add(m.Mitigation);
				}
			}

			foreach (AvailabilityThreat threat in tm.Threats.AvailabilityThreats.Collection)
			{
				foreach (MitigationAssignment m in threat.Mitigations)
				{
					mitigationList.Add(m.Mitigation);
				}
			}

			// The printed order is whatever SortedArrayList.Sort produces over the collected
			// items.
			mitigationList.Sort();
			results.Append("<html><head><title>Countermeasure Priority List</title>");
			results.Append("<STYLE>.TITLE {font-weight:bold;FONT-FAMILY:sans-serif, helvetica, ARIAL:font-size:12pt} .TOPHDR { background-color:navy;color:white;font-weight:bold;font-family: sans-serif, helvetica, arial; font-size:8pt} .DAT {font-family: sans-serif, helvetica, arial; font-size:8pt}</STYLE>");
			results.Append("</head><body>");
			results.Append("<p class=\"TITLE\">Countermeasure Priority List</p>");
			results.Append("<table cellSpacing=\"0\" cellPadding=\"4\" width=\"80%\" align=\"center\" border=\"1\">");
			results.Append("<tr>");
			results.Append("<td align=\"left\" class=\"TOPHDR\">Mitigations</td>");
			results.Append("</tr>");
			foreach(SortArrayItem sai in mitigationList)
			{
				results.Append("<tr>");
				results.Append("<td class=\"DAT\">");
				// Only items holding a Mitigation get text. Any other item still produces a table
				// row, left empty.
				if (sai.Object is Mitigation)
				{
					results.Append(EncodeHtml(((Mitigation)sai.Object).Name)+ " (<b>" +  sai.Count.ToString() + "</b>)" );
				}
				results.Append("</td>");
				results.Append("</tr>");
			}
			results.Append("</table>");
			results.Append("</body></html>");
			return results.ToString();
		}// End of public string GenerateMitigationPriorityList (ThreatModel tm)
    }// End of AnalyticGenerator
}
