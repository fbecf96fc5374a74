// Stand-in for the application server, which is not to be had here. It answers this program's queries
// from stubs/ServerData.xml and keeps the bills saved to it in memory.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace ZENLEREX.Server
{
    public class AppServer
    {
        // The table that each operation code reads.
        private static readonly Dictionary<string, string> OperationTables = new Dictionary<string, string>
        {
            { "Ft_ExContract_ConditionQuery", "Contract" },
            { "Ft_ExContractExeList_Query", "ContractExe" },
            { "Ft_ExContract_QuoteQuery", "Quote" },
            { "Ft_ExContractBill_LineQuery", "ContractLine" },
            { "UserRight_Query", "UserRight" }
        };

        private static DataSet data;

        private static DataSet Data
        {
            get
            {
                if (data == null)
                {
                    data = new DataSet();
                    data.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerData.xml"));
                }
                return data;
            }
        }

        /// <summary>
        /// The rows of the operation's table that fit every condition row (column Name equals Value,
        /// compared as the column's type), as table ReturnTable.
        /// </summary>
        public static DataSet Query(string operationCode, DataSet queryCondition)
        {
            DataTable table = Data.Tables[OperationTables[operationCode]];
            List<DataRow> rows = new List<DataRow>();
            foreach (DataRow row in table.Rows)
                if (Fits(row, queryCondition))
                    rows.Add(row);
            return Answer(table, rows);
        }

        private static DataSet Answer(DataTable table, IEnumerable<DataRow> rows)
        {
            DataTable result = table.Clone();
            result.TableName = "ReturnTable";
            foreach (DataRow row in rows)
                result.ImportRow(row);
            DataSet answer = new DataSet();
            answer.Tables.Add(result);
            return answer;
        }

        private static bool Fits(DataRow row, DataSet queryCondition)
        {
            foreach (DataRow condition in queryCondition.Tables["QueryCondition"].Rows)
            {
                DataColumn column = row.Table.Columns[condition["Name"].ToString()];
                if (!row[column].Equals(Convert.ChangeType(condition["Value"], column.DataType)))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Stores a new contract with the next ContractMainID: its header from the Name/Value rows of
        /// header, and its lines. Answers the stored header row as table ReturnTable.
        /// </summary>
        public static DataSet SaveBill(DataSet header, DataTable lines)
        {
            DataTable contracts = Data.Tables["Contract"];
            DataRow contract = contracts.NewRow();
            contract["ContractMainID"] = (int)contracts.Compute("MAX(ContractMainID)", "") + 1;
            foreach (DataRow value in header.Tables["QueryCondition"].Rows)
                contract[value["Name"].ToString()] = value["Value"];
            contracts.Rows.Add(contract);

            DataTable stored = Data.Tables["ContractLine"];
            foreach (DataRow line in lines.Select())
            {
                stored.ImportRow(line);
                stored.Rows[stored.Rows.Count - 1]["ContractMainID"] = contract["ContractMainID"];
            }
            return Answer(contracts, new DataRow[] { contract });
        }
    }
}
