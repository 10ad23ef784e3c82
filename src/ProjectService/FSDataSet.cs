/*
 * A typed DataSet with a single FSInfo table of four columns. The table creates its rows as
 * FSInfoRow, so callers can cast its rows and read each column through a typed property.
 */
namespace BRANELOR.ProjectService {
    using System;
    using System.Data;
    
    
    /// <summary>
    /// Typed DataSet that GetProject returns: one FSInfo row for each folder and file of a
    /// project, Type "Directory" for a folder.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("FSDataSet")]
    public class FSDataSet : DataSet {
        
        public FSDataSet() {
            this.DataSetName = "FSDataSet";
            this.Tables.Add(new FSInfoDataTable());
        }
        
        public class FSInfoDataTable : DataTable {
            
            public FSInfoDataTable() : base("FSInfo") {
                this.Columns.Add("FullName", typeof(string));
                this.Columns.Add("FileName", typeof(string));
                this.Columns.Add("Type", typeof(string));
                this.Columns.Add("LastWriteTime", typeof(DateTime));
            }
            
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                // Together with GetRowType, this makes NewRow and rows loaded into the table
                // FSInfoRow instances, so a cast to FSInfoRow succeeds.
                return new FSInfoRow(builder);
            }
            
            protected override Type GetRowType() {
                return typeof(FSInfoRow);
            }
        }
        
        public class FSInfoRow : DataRow {
            
            /// <summary>
            /// Internal, so rows come only from the table's row builder.
            /// </summary>
            internal FSInfoRow(DataRowBuilder rb) : base(rb) {
            }
            
            public string FullName {
                get {
                    // A direct cast: a DBNull value in the column throws InvalidCastException
                    // rather than returning null.
                    return ((string)(this["FullName"]));
                }
            }
            
            public string FileName {
                get {
                    return ((string)(this["FileName"]));
                }
            }
            
            public string Type {
                get {
                    return ((string)(this["Type"]));
                }
            }
            
            public DateTime LastWriteTime {
                get {
                    // A DBNull LastWriteTime also throws InvalidCastException, because DateTime
                    // cannot hold null.
                    return ((DateTime)(this["LastWriteTime"]));
                }
            }
        }
    }
}
