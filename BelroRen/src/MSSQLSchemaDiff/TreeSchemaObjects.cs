/*
 * Builds the schema comparison tree in a TreeView from a filtered diff DataTable, one node per
 * object whose row has PropertyName '(Exists)'. A caller must set FilteredDiffTable and
 * FiltersApplied first, because every method reads those two statics. LoadTreeWithTables lays out
 * the root, the type folders and the per-table subfolders, taking names from FetchParentList and
 * FetchChildObjectList, counts from AddNodeFolder and object nodes from AddNode. AddNode picks a
 * node's icon and color from its row's Has and ChildHas flags under the active filters, then turns
 * still-black ancestors Firebrick so a difference shows along the path to the root.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace BelroRen.MSSQLSchemaDiff
{
    #region Tree Schema Objects

    public static class TreeSchemaObjects
    {
        /// <summary>
        /// Set only through the write-only properties below; nothing here clears them, so a later
        /// load reuses whatever table and filter were last assigned.
        /// </summary>
        static DataTable _tableFilteredDiff;
        static Filter _FiltersApplied;
        public static DataTable FilteredDiffTable { set { _tableFilteredDiff = value; } }
        public static Filter FiltersApplied {set { _FiltersApplied = value; }}

        /// <summary>
        /// Tree shape: Databases root, then Tables (each table with Columns, Keys, Constraints,
        /// Triggers and Indexes folders), Views, Synonyms, Programmability (Stored Procedures,
        /// Functions) and Security (Users, Roles).
        /// </summary>
        public static void LoadTreeWithTables(ref TreeView tree)
        {
            var icon = "";
            var display = "";

            //http://msdn.microsoft.com/en-us/library/system.windows.forms.treenodecollection_methods.aspx

            tree.SuspendLayout();
            try
            {
                // Clearing first makes each call rebuild the whole tree instead of adding a second
                // root.
                tree.Nodes.Clear();
                var nodeSrcRoot = AddNodeRootDatabase(ref tree, "Database", "Databases", "ObjectDatabases.bmp");

                //Tables
                var nodeSrcTables = AddNodeFolder("", "Schema.Table", ref nodeSrcRoot, "Tables", "Tables", "'Schema.Table'", "ObjectFolders.ico");
                // Table names come back distinct and sorted; every other list below keeps the
                // DataTable's row order.
                var listTables = FetchParentList("Schema.Table");
                System.Windows.Forms.TreeNode nodeSrc = null;

                foreach (var schemaTable in listTables)
                {
                    //Table
                    nodeSrc = AddNode(ref nodeSrcTables, "", schemaTable, schemaTable, "ObjectTables.ico");

                    //Columns
                    var nodeSrcColumns = AddNodeFolder(schemaTable, "Column", ref nodeSrc, "Columns", "Columns", "'Column'",
                                                       "ObjectFolders.ico");
                    // Child lookups pass the table as the parent name, so only that table's rows
                    // are listed here and in the folders that follow.
                    var listColumns = FetchChildObjectList("Schema.Table", "Column", schemaTable);

                    foreach (var column in listColumns)
                    {
                        AddNode(ref nodeSrcColumns, schemaTable, column, column, "ObjectColumns.ico");
                    }

                    //Keys
                    var nodeSrcKeys = AddNodeFolder(schemaTable, "Keys", ref nodeSrc, "Keys", "Keys", "'ForeignKey','PrimaryKey'", "ObjectFolders.ico");

                    // The Keys folder counts both key types together, and foreign keys are added
                    // before primary keys under it.
                    var listForeignKeys = FetchChildObjectList("Schema.Table", "ForeignKey", schemaTable);

                    foreach (var cNode in listForeignKeys)
                    {
                        AddNode(ref nodeSrcKeys, schemaTable, cNode, cNode, "ObjectForeignKeys.ico");
                    }

                    var listPrimaryKeys = FetchChildObjectList("Schema.Table", "PrimaryKey", schemaTable);

                    foreach (var cNode in listPrimaryKeys)
                    {
                        AddNode(ref nodeSrcKeys, schemaTable, cNode, cNode, "ObjectPrimaryKeys.ico");
                    }

                    //Constraints
                    var nodeSrcConstraints = AddNodeFolder(schemaTable, "CheckConstraint", ref nodeSrc, "Constraints", "Constraints", "'CheckConstraint','DefaultConstraint'", "ObjectFolders.ico");

                    // Check and default constraints share one folder in the same way, with check
                    // constraints added first.
                    var listCheckConstraints = FetchChildObjectList("Schema.Table", "CheckConstraint", schemaTable);

                    foreach (var cNode in listCheckConstraints)
                    {
                        AddNode(ref nodeSrcConstraints, schemaTable, cNode, cNode, "ObjectCheckConstraints.ico");
                    }

                    var listDefaultConstraints = FetchChildObjectList("Schema.Table", "DefaultConstraint", schemaTable);

                    foreach (var cNode in listDefaultConstraints)
                    {
                        AddNode(ref nodeSrcConstraints, schemaTable, cNode, cNode, "ObjectDefaultConstraints.ico");
                    }

                    //Triggers
                    var nodeSrcTriggers = AddNodeFolder(schemaTable, "Trigger", ref nodeSrc, "Triggers", "Triggers", "'Trigger'", "ObjectFolders.ico");
                    
                    var listTriggers = FetchChildObjectList("Schema.Table", "Trigger", schemaTable);

                    foreach (var cNode in listTriggers)
                    {
                        AddNode(ref nodeSrcTriggers, schemaTable, cNode, cNode, "ObjectTriggers.ico");
                    }

                    //Indexes
                    var nodeSrcIndexes = AddNodeFolder(schemaTable, "Index", ref nodeSrc, "Indexes", "Indexes", "'Index'", "ObjectFolders.ico");

                    var listIndexes = FetchChildObjectList("Schema.Table", "Index", schemaTable);

                    var imageListKey = "";
                    foreach (var cNode in listIndexes)
                    {
                        // An index name containing '(' gets ObjectClusteredIndexes.ico; any other
                        // name gets ObjectIndexes.ico.
                        if (cNode.Contains("("))
                        {
                            imageListKey = "ObjectClusteredIndexes.ico";
                        }
                        else
                        {
                            imageListKey = "ObjectIndexes.ico";
                        }

                        AddNode(ref nodeSrcIndexes, schemaTable, cNode, cNode, imageListKey);
                    }
                }

                //Views
                var nodeSrcViews = AddNodeFolder("", "View", ref nodeSrcRoot, "Views", "Views", "'View'", "ObjectFolders.ico");
                // Views and the types after them are top-level objects, so the parent name and the
                // parent type are both empty strings.
                var listViews = FetchChildObjectList("", "View", "");
                foreach (var cNode in listViews)
                {
                    AddNode(ref nodeSrcViews, "", cNode, cNode, "ObjectViews.ico");
                }

                //Synonyms
                var nodeSrcSynonym = AddNodeFolder("", "Synonym", ref nodeSrcRoot, "Synonyms", "Synonyms", "'Synonym'", "ObjectFolders.ico");
                var listSynonyms = FetchChildObjectList("", "Synonym", "");
                foreach (var cNode in listSynonyms)
                {
                    AddNode(ref nodeSrcSynonym, "", cNode, cNode, "ObjectSynonyms.ico");
                }

                //Programmability
                var nodeSrcProgrammability = AddNodeFolder("", "", ref nodeSrcRoot, "Programmability", "Programmability", "''", "ObjectFolders.ico");

                //Stored Procedures
                var nodeSrcStoredProcedure = AddNodeFolder("", "Stored Procedure", ref nodeSrcProgrammability, "Stored Procedures", "Stored Procedures", "'Stored Procedure'", "ObjectFolders.ico");
                // Programmability and Security were made with an empty object type, so they show
                // no count and their ForeColor is never set.
                var listStoredProcedures = FetchChildObjectList("", "Stored Procedure", "");
                foreach (var cNode in listStoredProcedures)
                {
                    AddNode(ref nodeSrcStoredProcedure, "", cNode, cNode, "ObjectStoredProcedures.ico");
                }

                //Funcations
                var nodeSrcFunction = AddNodeFolder("", "Function", ref nodeSrcProgrammability, "Functions", "Functions", "'Function'", "ObjectFolders.ico");
                var listFunctions = FetchChildObjectList("", "Function", "");
                foreach (var cNode in listFunctions)
                {
                    AddNode(ref nodeSrcFunction, "", cNode, cNode, "ObjectFunctions.ico");
                }
                
                //Security
                var nodeSrcSecurity = AddNodeFolder("", "", ref nodeSrcRoot, "Security", "Security", "''", "ObjectFolders.ico");

                //Users
                var nodeSrcUser = AddNodeFolder("", "User", ref nodeSrcSecurity, "Users", "Users", "'User'", "ObjectFolders.ico");
                var listUsers = FetchChildObjectList("", "User", "");
                foreach (var cNode in listUsers)
                {
                    AddNode(ref nodeSrcUser, "", cNode, cNode, "ObjectUsers.ico");
                }

                //Roles
                var nodeSrcRole = AddNodeFolder("", "Role", ref nodeSrcSecurity, "Roles", "Roles", "'Role'", "ObjectFolders.ico");
                var listRoles = FetchChildObjectList("", "Role", "");
                foreach (var cNode in listRoles)
                {
                    AddNode(ref nodeSrcRole, "", cNode, cNode, "ObjectRoles.ico");
                }

                // Only the root and the two container folders open; the table and type folders
                // stay collapsed.
                nodeSrcRoot.Expand();
                nodeSrcProgrammability.Expand();
                nodeSrcSecurity.Expand();

            }
            catch (Exception ex)
            {
                // Context goes into ex.Data and the bare throw keeps the stack trace; ShowError
                // lists Data entries as key and value lines if the exception reaches it.
                ex.Data["Location"] = "[FormMain.cs].[LoadTreeWithTables]";
                ex.Data["Icon"] = icon;
                ex.Data["Display"] = display;
                throw;
            }
        }

        /// <summary>
        /// Creates the top-level node with black text and the same image for the selected and
        /// unselected states, then adds it to the tree.
        /// </summary>
        static TreeNode AddNodeRootDatabase(ref TreeView tree, string Name, string Text, string imageKey)
        {
            var node = new TreeNode();
            node.Name = Name;
            node.Text = Text;
            node.ImageKey = imageKey;
            node.SelectedImageKey = node.ImageKey;
            node.ForeColor = System.Drawing.Color.Black;
            tree.Nodes.Add(node);

            return node;
        }

        /// <summary>
        /// Adds a folder under node; objectType only decides whether a count is shown, while
        /// nodeCountTypes, a ready quoted list such as 'ForeignKey','PrimaryKey', picks which types
        /// are counted.
        /// </summary>
        static TreeNode AddNodeFolder(string parentObjectName, string objectType, ref TreeNode node, string nodeName, string nodeText, string nodeCountTypes, string imageKey)
        {
            var nodeFolder = new TreeNode();
            nodeFolder.Name = nodeName;

            if (objectType != "")
            {
                // Example: parentObjectName dbo.Orders with the Keys list yields ParentObjectName
                // = 'dbo.Orders' AND ObjectType IN('ForeignKey','PrimaryKey') AND PropertyName =
                // '(Exists)'; three matching rows make the text 'Keys (3)'.
                var count = _tableFilteredDiff.Select("ParentObjectName = '" + EscapeFilterValue(parentObjectName) + "' AND ObjectType IN(" + nodeCountTypes + ") AND PropertyName = '(Exists)'").Count();
                nodeFolder.Text = (nodeText + " (" + count + ")");
                if (count > 0)
                {
                    nodeFolder.ForeColor = System.Drawing.Color.Black;
                }
                else
                {
                    // A zero count greys the folder; gray is not black, so AddNode's ancestor walk
                    // will not recolor it.
                    nodeFolder.ForeColor = System.Drawing.Color.Gray;
                }
            }
            else
            {
                nodeFolder.Text = nodeText;
            }
            
            nodeFolder.ImageKey = imageKey;
            nodeFolder.SelectedImageKey = imageKey;

            node.Nodes.Add(nodeFolder);
            return nodeFolder;
        }

        /// <summary>
        /// Adds one object node: it finds the object's '(Exists)' row by parent and object name,
        /// picks an icon and text color from that row's flags under the current filters, and adds
        /// the node under nodeParent.
        /// </summary>
        static TreeNode AddNode(ref TreeNode nodeParent, string parentObjectName, string objectName, string Text, string imageKey)
        {
            var nodeFolder = new TreeNode();
            nodeFolder.Name = objectName;
            nodeFolder.Text = Text;

            var dataRow = _tableFilteredDiff.Select("ParentObjectName = '" + EscapeFilterValue(parentObjectName) + "' AND ObjectName = '" + EscapeFilterValue(objectName) + "' AND PropertyName = '(Exists)'").FirstOrDefault();

            // The flags are compared as the string '1'. An object that is only missing on the
            // left, with no equal or unequal flag, gets SchemaRight.ico, and one only missing on
            // the right gets SchemaLeft.ico; the left case is tested first.
            if (_FiltersApplied.ShowMissingLeft && dataRow["HasMissingLefts"].ToString().Equals("1") && !dataRow["HasEquals"].ToString().Equals("1") && !dataRow["HasUnequals"].ToString().Equals("1"))
            {
                imageKey = "SchemaRight.ico";
            }
            else if (_FiltersApplied.ShowMissingRight && dataRow["HasMissingRights"].ToString().Equals("1") && !dataRow["HasEquals"].ToString().Equals("1") && !dataRow["HasUnequals"].ToString().Equals("1"))
            {
                imageKey = "SchemaLeft.ico";
            }

            nodeFolder.ImageKey = imageKey;
            nodeFolder.SelectedImageKey = imageKey;

            short increaseParentLevels = 0;
            // Red marks a difference on the object itself and Firebrick one found only in its
            // children; either case starts the ancestor walk below.
            if ((_FiltersApplied.ShowUnequal && dataRow["HasUnequals"].ToString().Equals("1")) || (_FiltersApplied.ShowMissingRight && dataRow["HasMissingRights"].ToString().Equals("1")) || (_FiltersApplied.ShowMissingLeft && dataRow["HasMissingLefts"].ToString().Equals("1")))
            {
                nodeFolder.ForeColor = System.Drawing.Color.Red;
                increaseParentLevels = 2;
            }
            else if ((_FiltersApplied.ShowUnequal && dataRow["ChildHasUnequals"].ToString().Equals("1")) || (_FiltersApplied.ShowMissingRight && dataRow["ChildHasMissingRights"].ToString().Equals("1")) || (_FiltersApplied.ShowMissingLeft && dataRow["ChildHasMissingLefts"].ToString().Equals("1")))
            {
                nodeFolder.ForeColor = System.Drawing.Color.Firebrick;
                increaseParentLevels = 1;
            }
            else
            {
                nodeFolder.ForeColor = System.Drawing.Color.Black;
            }

            //Increment the parents changed
            if (increaseParentLevels > 0)
            {
                var nodeParentStep = nodeParent;
                // Runs nodeParent.Level + 1 times, the number of nodes from nodeParent up to the
                // root, so it never steps past the root. Each black node turns Firebrick and the
                // step moves up; at the first non-black node it stops moving, and later passes
                // change nothing. Example: a differing column under Columns (level 3) turns that
                // folder Firebrick, then halts at its table node if that node is already Firebrick
                // or red.
                for (int i = 0; i <= nodeParent.Level; i++)
                {
                    // RGB is compared rather than the Color values, so a folder whose ForeColor
                    // was never set (Color.Empty, all components zero), such as Programmability,
                    // counts as black and is recolored.
                    if (nodeParentStep.ForeColor.R == System.Drawing.Color.Black.R
                        & nodeParentStep.ForeColor.G == System.Drawing.Color.Black.G
                        & nodeParentStep.ForeColor.B == System.Drawing.Color.Black.B)
                    {
                        nodeParentStep.ForeColor = System.Drawing.Color.Firebrick;
                        nodeParentStep = nodeParentStep.Parent;
                    }
                }
            }




            // The node is attached after coloring; the walk starts from nodeParent, so the new
            // node's own place does not affect it.
            nodeParent.Nodes.Add(nodeFolder);
            return nodeFolder;
        }

        /// <summary>
        /// Doubles single quotes for the DataTable filter literals above, so O'Brien becomes
        /// O''Brien; null passes through unchanged.
        /// </summary>
        static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        
        /// <summary>
        /// Top-level objects of one type: rows with an empty ParentObjectType, distinct names,
        /// sorted with the default string comparer.
        /// </summary>
        static List<string> FetchParentList(string ObjectType)
        {
            var listNode = new List<string>();

            var items = _tableFilteredDiff.AsEnumerable().Where(row =>
                    row.Field<string>("ParentObjectType") == ""
                    && row.Field<string>("ObjectType") == ObjectType
                    && row.Field<string>("PropertyName") == "(Exists)"
                    ).Select(row => row.Field<string>("ObjectName")).Distinct();

            listNode = items.ToList();
            listNode.Sort();

            return listNode;
        }

        /// <summary>
        /// Distinct names of one object type under a given parent type and name, in first-seen row
        /// order and unsorted; Distinct keeps one entry per name even if several '(Exists)' rows
        /// share it.
        /// </summary>
        static List<string> FetchChildObjectList(string ParentObjectType, string ObjectType, string ParentObjectName)
        {
            var items = _tableFilteredDiff.AsEnumerable().Where(row =>
                                                      row.Field<string>("ParentObjectType") == ParentObjectType
                                                      && row.Field<string>("ParentObjectName") == ParentObjectName
                                                      && row.Field<string>("ObjectType") == ObjectType
                                                      && row.Field<string>("PropertyName") == "(Exists)"
                                                      ).Select(row => row.Field<string>("ObjectName")).Distinct();

            return items.ToList();
        }
    }
    #endregion
}
