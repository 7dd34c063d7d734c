/*
 * Reads all use cases and writes their two text keys back, using the DBConnection passed to the
 * constructor. GetAllUsecases maps each row of the GetAllUseCases query into a Usecase.
 * UpdateUsecaseKeys stores Description_Key and Name_Key for one UsecaseId. Both methods log any
 * exception and rethrow it unchanged.
 */
using System;
using EVRIVIK.Utilities;
using System.Data.SqlServerCe;
using System.Collections.ObjectModel;
using EVRIVIK.Library.Model;
using EVRIVIK.LibraryManager;

namespace EVRIVIK.GallaDor
{
    /// <summary>
    /// UseCaseUpgradeDA is the DataAccess class that handles all the data manipulation 
    /// required to upgrade the UseCase related tables
    /// </summary>
    class UsecaseUpgradeDA
    {
        private DBConnection _dbConnection;

        public UsecaseUpgradeDA(DBConnection conn)
        {
            _dbConnection = conn;
        }

        internal ObservableCollection<Usecase> GetAllUsecases()
        {
            try
            {
                SqlCeCommand cmd = new SqlCeCommand(EVRIVIK.LibraryManager.SQLQueries.GetAllUseCases, _dbConnection.Connection);
                // The collection is created whether or not rows exist, so no rows gives an empty
                // collection, not null.
                SqlCeResultSet rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                ObservableCollection<Usecase> usecaseCol = new ObservableCollection<Usecase>();
                if (rs.HasRows)
                {
                    while (rs.Read())
                    {
                        Usecase usecase = new Usecase();
                        // Value-type columns use direct casts, so a DBNull there throws
                        // InvalidCastException. String columns go through ToString, which turns
                        // DBNull into an empty string.
                        usecase.UsecaseId = (int)rs["UsecaseId"];
                        usecase.DeviceId = (int)rs["DeviceId"];
                        usecase.UsecaseName = rs["UsecaseName"].ToString();
                        usecase.Version = rs["Version"].ToString();
                        usecase.InputFunction = (bool)rs["InputFunction"];
                        usecase.LogicFunction = (bool)rs["LogicFunction"];
                        usecase.OutputFunction = (bool)rs["OutputFunction"];
                        usecase.Info = rs["Info"].ToString();
                        usecase.DeviceType = (int)rs["DeviceType"];
                        usecase.Children = rs["Children"].ToString();
                        usecase.ChannelNo = (int)rs["ChannelNo"];
                        usecase.Description = rs["Description"].ToString();
                        // Both key columns must hold Guid values when this runs; a DBNull in
                        // either throws on the cast.
                        usecase.Name_Key = (Guid)rs["Name_Key"];
                        usecase.Description_Key = (Guid)rs["Description_Key"];
                        usecaseCol.Add(usecase);
                    }
                }
                rs.Dispose();
                cmd.Dispose();
                return usecaseCol;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                throw;
            }
           
        }

        internal void UpdateUsecaseKeys(Usecase usecase)
        {
            try
            {
                SqlCeCommand cmd = new SqlCeCommand(EVRIVIK.LibraryManager.SQLQueries.UpdateUsecaseKeys, _dbConnection.Connection);
                // Parameters are bound by name, and the row to update is matched on UsecaseId.
                cmd.Parameters.AddWithValue("@Description_Key", usecase.Description_Key);
                cmd.Parameters.AddWithValue("@Name_Key", usecase.Name_Key);
                cmd.Parameters.AddWithValue("@UsecaseId", usecase.UsecaseId);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                throw;
            }

        }
    }
}
