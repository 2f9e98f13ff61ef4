using System;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Net.NetworkInformation;


namespace SiteAnalyzer
{
    class DBConnection
    {

        /// <summary>
        /// Both fields belong to each instance and are replaced on every GetDataSetFromSQL call;
        /// Update then works on whatever adapter and data set that call left behind, so the two are
        /// meant to be used in that order on the same object.
        /// </summary>
        private SqlDataAdapter m_SQLDataAdapter = new SqlDataAdapter();
        private DataSet m_DataSet = new DataSet();

        public const string ConnectionString = @"Server=db-host.example\SQLEXPRESS;Database=SQL_RxBackEnd;Trusted_Connection=True;Connection Timeout=5";



        /// <summary>
        /// One connection shared by all static queries and all instances; only InitDB opens it, and
        /// every query below runs on it as-is.
        /// </summary>
        private static SqlConnection m_dbcon = new SqlConnection();
        private static bool m_Connected = false;

        public static bool Connected()
        {
            return m_Connected;
        }

        /// <summary>
        /// Pings the database host first, with a 300 ms timeout, and only on a successful reply
        /// sets the connection string and opens the connection; any exception from the ping or the
        /// open is printed to the console and leaves Connected returning false.
        /// </summary>
        public static void InitDB(string ConnectionString)
        {
            m_Connected = false;
            
            var pingSender = new Ping();
            string data = "db-host.example";
            byte[] buffer = Encoding.ASCII.GetBytes(data);
            int timeout = 300;
            // TTL of 64 hops, with fragmentation not allowed.
            PingOptions options = new PingOptions(64,true);
                
            try
            {
                 // A reply with any status other than Success skips the open without raising an
                 // exception, so m_Connected simply stays false.
                 if(pingSender.Send(data,timeout,buffer,options).Status == IPStatus.Success)
                {

                    m_dbcon.ConnectionString = ConnectionString;
                    m_dbcon.Open();
                    m_Connected = true;
                }
            }

                catch (System.Exception ex)
            { Console.WriteLine(ex); };
        }

        /// <summary>
        /// Each static query returns a table holding the matching rows, an empty table when nothing
        /// matches, and null when any exception is thrown, such as when the connection is not open,
        /// so callers must check for null.
        /// </summary>
        public static DataTable GetDistrictManagerByID(int DMIndex)
        {
            DataTable returnData = new DataTable("");
            try
            {
                       
                SqlCommand cmd = new SqlCommand("GetDistrictManagerByID", m_dbcon);
                        
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@DMIndex", DMIndex);
                    

                    SqlDataAdapter adpt = new SqlDataAdapter(cmd);
                    adpt.Fill(returnData);
                
            }

                catch (System.Exception ex)
            { Console.WriteLine(ex);
            returnData= null;
            };
            return returnData;
        }

        public static DataTable GetClientCompanys(bool NotObsolete)
        {
            DataTable returnData = new DataTable("");
            try
            {
                // With @NotObsolete true only rows where Obsolete is 0 are returned; with false
                // the OR branch is true for every row, so all clients are returned.
                string strsql = "SELECT * FROM Clients WHERE ((@NotObsolete =1 AND Obsolete=0) OR @NotObsolete=0 ) ORDER BY [Client Company], [ClientID]";
                SqlCommand cmd = new SqlCommand(strsql, m_dbcon);
                            
                cmd.Parameters.AddWithValue("@NotObsolete", NotObsolete);

                SqlDataAdapter adpt = new SqlDataAdapter(cmd);
                adpt.Fill(returnData);
                
            }

                catch (System.Exception ex)
            { Console.WriteLine (ex);
            returnData= null;
            };
            return returnData;
        }

        public static DataTable GetWeeksFromSiteID(int siteid)
        {
            DataTable returnData = new DataTable("");
            try
            {
                // Returns the PermInstallTable rows whose SiteNumber equals siteid, ordered by
                // SiteDir.
                string strsql = "SELECT * FROM PermInstallTable WHERE ([SiteNumber]=@siteid) ORDER BY [SiteDir]";
                SqlCommand cmd = new SqlCommand(strsql, m_dbcon);
                cmd.Parameters.AddWithValue("@siteid", siteid);

                SqlDataAdapter adpt = new SqlDataAdapter(cmd);
                adpt.Fill(returnData);

            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex);
                returnData = null;
            };
            ;
            return returnData;
        }

        public static DataTable GetSiteFromID(int siteid)
        {
            DataTable returnData = new DataTable("");
            try
            {
                // Selects the Site Registration rows whose site number column equals siteid.
                string strsql = "SELECT * FROM [Site Registration] WHERE ([Site Registration #]=@siteid)";
                SqlCommand cmd = new SqlCommand(strsql, m_dbcon);
                cmd.Parameters.AddWithValue("@siteid", siteid);

                SqlDataAdapter adpt = new SqlDataAdapter(cmd);
                adpt.Fill(returnData);

            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex);
                returnData = null;
            };
            ;
            return returnData;
        }

        public DataSet GetDataSetFromSQL(string strsql, string strtable)
        {
            try
            {

                // The command builder attached to the new adapter generates the insert, update and
                // delete commands from this select text, which Update later relies on.
                m_SQLDataAdapter = new SqlDataAdapter(strsql, m_dbcon);
                SqlCommandBuilder cb = new SqlCommandBuilder(m_SQLDataAdapter);
                m_DataSet = new DataSet();
                m_SQLDataAdapter.Fill(m_DataSet, strtable);
                return m_DataSet;
                
            }
            catch (System.Exception ex)
            { Console.WriteLine(ex);
            return null;
            };

        }
       
        public void Update(string strtable)
        {
            // Writes the rows added, changed or deleted in the named table of m_DataSet back to
            // the database; strtable must match the name used when the data set was filled.
            m_SQLDataAdapter.Update(m_DataSet, strtable);
        }

    }

}
