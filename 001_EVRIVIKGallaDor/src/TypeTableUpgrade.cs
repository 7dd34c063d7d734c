/*
 * Carries type tables 1 to 4 through the text-key upgrade on one shared database connection. Each
 * GetAllTypeTableN call runs that table's select query through GetAll, which turns every row into
 * a model object holding its Id and texts. Each UpdateSubSystemTypeTableNKeys call hands that
 * object's key properties to UpdateKeys as name and value pairs, and UpdateKeys writes them to the
 * row with the same Id. The reads fill only the Id and the texts, so the keys written are whatever
 * the object holds when it is passed back.
 */
namespace EVRIVIK.GallaDor
{
    using System;
    using System.Collections.ObjectModel;
    using System.Data.SqlServerCe;
    using EVRIVIK.Library.Model;
    using EVRIVIK.LibraryManager;
    using EVRIVIK.Utilities;

    /// <summary>
    /// Type tables 1 to 4 during the upgrade: reads the texts that become language texts and writes
    /// the new text keys back.
    /// </summary>
    internal class TypeTableUpgrade
    {
        /// <summary>
        /// Used as given by every query; nothing in this class opens or closes it.
        /// </summary>
        private DBConnection _dbConnection;

        public TypeTableUpgrade(DBConnection conn)
        {
            this._dbConnection = conn;
        }

        #region Functions
        internal ObservableCollection<TypeTable1> GetAllTypeTable1()
        {
            // Columns are read by name, and the URI column fills URLink. A NULL text column
            // becomes an empty string, since ToString of DBNull is empty, while Id must hold an
            // int or the cast throws.
            return GetAll(SQLQueries.GetAllTypeTable1, reader => new TypeTable1
            {
                Id = (int)reader["Id"], TypeName = reader["TypeName"].ToString(), Description = reader["Description"].ToString(),
                DocFileName = reader["DocFileName"].ToString(), URLink = reader["URI"].ToString()
            });
        }

        internal ObservableCollection<TypeTable2> GetAllTypeTable2()
        {
            // Table 2 has the most texts: the four common ones plus DC description, IEC name, IEC
            // description and fault exclusion.
            return GetAll(SQLQueries.GetAllTypeTable2, reader => new TypeTable2
            {
                Id = (int)reader["Id"], TypeName = reader["TypeName"].ToString(), Description = reader["Description"].ToString(),
                DocFileName = reader["DocFileName"].ToString(), URLink = reader["URI"].ToString(), DCDescription = reader["DCDescription"].ToString(),
                IECname = reader["IECname"].ToString(), IECdescription = reader["IECdescription"].ToString(),
                FaultExclusionDescription = reader["FaultExclusionDescription"].ToString()
            });
        }

        internal ObservableCollection<TypeTable3> GetAllTypeTable3()
        {
            // The same texts as table 2 except fault exclusion.
            return GetAll(SQLQueries.GetAllTypeTable3, reader => new TypeTable3
            {
                Id = (int)reader["Id"], TypeName = reader["TypeName"].ToString(), Description = reader["Description"].ToString(),
                DocFileName = reader["DocFileName"].ToString(), URLink = reader["URI"].ToString(), DCDescription = reader["DCDescription"].ToString(),
                IECname = reader["IECname"].ToString(), IECdescription = reader["IECdescription"].ToString()
            });
        }

        internal ObservableCollection<TypeTable4> GetAllTypeTable4()
        {
            // Only the common texts plus fault exclusion, with no IEC or DC texts.
            return GetAll(SQLQueries.GetAllTypeTable4, reader => new TypeTable4
            {
                Id = (int)reader["Id"], TypeName = reader["TypeName"].ToString(), Description = reader["Description"].ToString(),
                DocFileName = reader["DocFileName"].ToString(), URLink = reader["URI"].ToString(),
                FaultExclusionDescription = reader["FaultExclusionDescription"].ToString()
            });
        }

        internal void UpdateSubSystemTypeTable1Keys(TypeTable1 type1)
        {
            // Each parameter name must match one in the update query. Four pairs here give the
            // command five parameters once @Id is added.
            UpdateKeys(SQLQueries.UpdateTypeTable1Keys, type1.Id, "@TypeName_Key", type1.TypeName_Key, "@Description_Key", type1.Description_Key,
                "@DocFileName_Key", type1.DocFileName_Key, "@Uri_Key", type1.Uri_Key);
        }

        internal void UpdateSubSystemTypeTable2Keys(TypeTable2 type2)
        {
            // Eight pairs, one for each text that GetAllTypeTable2 reads.
            UpdateKeys(SQLQueries.UpdateTypeTable2Keys, type2.Id, "@TypeName_Key", type2.TypeName_Key, "@Description_Key", type2.Description_Key,
                "@DocFileName_Key", type2.DocFileName_Key, "@Uri_Key", type2.Uri_Key, "@IECname_Key", type2.IECname_Key,
                "@IECdescription_Key", type2.IECdescription_Key, "@DCDescription_Key", type2.DCDescription_Key,
                "@FaultExclusionDescription_Key", type2.FaultExclusionDescription_Key);
        }

        internal void UpdateSubSystemTypeTable3Keys(TypeTable3 type3)
        {
            UpdateKeys(SQLQueries.UpdateTypeTable3Keys, type3.Id, "@TypeName_Key", type3.TypeName_Key, "@Description_Key", type3.Description_Key,
                "@DocFileName_Key", type3.DocFileName_Key, "@Uri_Key", type3.Uri_Key, "@IECname_Key", type3.IECname_Key,
                "@IECdescription_Key", type3.IECdescription_Key, "@DCDescription_Key", type3.DCDescription_Key);
        }

        internal void UpdateSubSystemTypeTable4Keys(TypeTable4 type4)
        {
            UpdateKeys(SQLQueries.UpdateTypeTable4Keys, type4.Id, "@TypeName_Key", type4.TypeName_Key, "@Description_Key", type4.Description_Key,
                "@DocFileName_Key", type4.DocFileName_Key, "@Uri_Key", type4.Uri_Key,
                "@FaultExclusionDescription_Key", type4.FaultExclusionDescription_Key);
        }

        /// <summary>
        /// Reads every row of one type table; null when it has none. Errors are logged and rethrown.
        /// </summary>
        private ObservableCollection<T> GetAll<T>(string query, Func<SqlCeResultSet, T> read)
        {
            try
            {
                SqlCeCommand command = new SqlCeCommand(query, this._dbConnection.Connection);
                SqlCeResultSet reader = command.ExecuteResultSet(ResultSetOptions.Scrollable);
                // Stays null when the table has no rows, so a caller gets null rather than an
                // empty collection and must check for it before iterating.
                ObservableCollection<T> types = null;
                if (reader.HasRows)
                {
                    types = new ObservableCollection<T>();
                    while (reader.Read())
                    {
                        // The mapping delegate reads the current row, so it must run before the
                        // next Read moves on.
                        types.Add(read(reader));
                    }
                }

                reader.Dispose();
                command.Dispose();

                return types;
            }
            catch (Exception exception)
            {
                // Logs the stack trace and message, then throw rethrows the same exception to the
                // caller with its stack kept.
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
                throw;
            }
        }

        /// <summary>
        /// Writes the keys (pairs of parameter name and key) of the row with this id. Errors are
        /// logged and rethrown.
        /// </summary>
        private void UpdateKeys(string query, int id, params object[] keys)
        {
            try
            {
                SqlCeCommand cmd = new SqlCeCommand(query, this._dbConnection.Connection);
                // keys alternates parameter name and value, so the loop steps by two. For table 4,
                // ten values give five parameters, and an odd count makes keys[i + 1] throw, which
                // is logged and rethrown like any other failure.
                for (int i = 0; i < keys.Length; i += 2)
                {
                    cmd.Parameters.AddWithValue((string)keys[i], keys[i + 1]);
                }

                cmd.Parameters.AddWithValue("@Id", id);
                // The count of changed rows is not read, so an id that matches no row raises no
                // error here.
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
                throw;
            }
        }
        #endregion
    }
}
