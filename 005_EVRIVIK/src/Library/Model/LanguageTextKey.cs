/*
 * LanguageTextKey pairs a Guid key with a text type id. LanguageTextKeysDA stores such keys and
 * removes them, getting connections from LibraryManagerDA. CreateNewKey only builds a key in
 * memory, and the Add methods persist it. On a failed insert they log the error and rethrow it.
 * Deletes remove a key's texts first and then its key row, and they only log failures.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using EVRIVIK.Utilities;
using EVRIVIK.LibraryManager;

namespace EVRIVIK.Library.Model
{
    public class LanguageTextKey
    {
        public Guid Key { get; set; }
        public int LanguageTextTypeId { get; set; }
    }

    internal class LanguageTextKeysDA
    {
        /// <summary>
        /// Writes nothing to the database. The type id comes from the cached lookup and is -1 for
        /// an unknown type. Pass the result to AddLanguageTextKey to store it.
        /// </summary>
        public static LanguageTextKey CreateNewKey(string textType)
        {
            int type = LanguageTextTypesDA.GetLanguageTextTypeId(textType);
            return new LanguageTextKey() { Key = Guid.NewGuid(), LanguageTextTypeId = type };
        }

        internal static Guid AddLanguageTextKey(LanguageTextKey textKey)
        {
            SqlCeConnection lconn = LibraryManagerDA.SqlConnectionOpen();
            try
            {
                SqlCeCommand scmd = new SqlCeCommand(EVRIVIK.LibraryManager.SQLQueries.InsertLanguageTextKey, lconn);
                scmd.Parameters.AddWithValue("@Key", textKey.Key);
                scmd.Parameters.AddWithValue("@LanguageTextType_Id", textKey.LanguageTextTypeId);
                scmd.ExecuteNonQuery();
                lconn.Close();
                return textKey.Key;
            }
            catch (Exception ex)
            {

                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                throw;
            }
            finally
            {
                if (lconn != null)
                {
                    lconn.Close();
                }
            }
        }

        /// <summary>
        /// One command is reused for the whole list. Clearing its parameters each pass stops
        /// AddWithValue from piling up duplicate names. If one insert throws, the keys already
        /// inserted stay stored and the exception is rethrown.
        /// </summary>
        internal static void AddTextKeys(IList<LanguageTextKey> textKeys)
        {
            SqlCeConnection lconn = LibraryManagerDA.SqlConnectionOpen();
            try
            {
                SqlCeCommand scmd = new SqlCeCommand(EVRIVIK.LibraryManager.SQLQueries.InsertLanguageTextKey, lconn);
                foreach (var textKey in textKeys)
                {
                    scmd.Parameters.Clear();
                    scmd.Parameters.AddWithValue("@Key", textKey.Key);
                    scmd.Parameters.AddWithValue("@LanguageTextType_Id", textKey.LanguageTextTypeId);
                    scmd.ExecuteNonQuery();
                }
                lconn.Close();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                throw;
            }
            finally
            {
                if (lconn != null)
                {
                    lconn.Close();
                }
            }
        }

        /// <summary>
        /// All keys share one connection. A key that fails is logged and the loop moves on to the
        /// next.
        /// </summary>
        internal static void DeleteLanguageKeys(List<Guid> keys)
        {
            var conn = LibraryManagerDA.SqlConnectionOpen();

            keys.ForEach(key => DeleteLanguageKey(key, conn));

            if (conn != null)
            {
                conn.Close();
            }
        }
        private static void DeleteLanguageKey(Guid key, SqlCeConnection conn)
        {
            try
            {
                // Texts under the key are removed before the key row, so no text is left behind
                // under a deleted key. If the second delete fails, the texts are gone but the key
                // row stays.
                SqlCeCommand scmd = new SqlCeCommand(EVRIVIK.LibraryManager.SQLQueries.DeleteLanguageText, conn);
                scmd.Parameters.AddWithValue("@Key", key);

                scmd.ExecuteNonQuery();
                scmd.Dispose();

                SqlCeCommand scmd2 = new SqlCeCommand(EVRIVIK.LibraryManager.SQLQueries.DeleteLanguageTextKey, conn);
                scmd2.Parameters.AddWithValue("@Key", key);

                scmd2.ExecuteNonQuery();
                scmd2.Dispose();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// Opens and closes its own connection for a single key.
        /// </summary>
        internal static void DeleteLanguageKey(Guid key)
        {
            var conn = LibraryManagerDA.SqlConnectionOpen();

            DeleteLanguageKey(key, conn);

            if (conn != null)
            {
                conn.Close();
            }
        }
    }
}
