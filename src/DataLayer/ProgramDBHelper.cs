/*
 * Reads and writes programs and their cycles in a SQLite file, opening a new connection for each
 * public call. Program rows carry a name, a Predefined flag and a Type string; Cycles rows point
 * back to them through ProgramID and are ordered by Position. The load methods first collect
 * program IDs and names, close that reader, and then fill each program's cycles on the same
 * connection. InsertProgram writes the program and then its cycles, and DeleteProgram removes the
 * cycles before the program.
 */
using System;
using System.Data.SQLite;
using System.Collections;

namespace magneto.DataLayer {
	public class ProgramDBHelper {
		private const string LOAD_ALL_PROGRAMS = "SELECT * FROM Program ORDER BY Name";
		private const string LOAD_CYCLES_1 = "SELECT * FROM Cycles WHERE ProgramID=";
		private const string LOAD_CYCLES_2 = " ORDER BY POSITION";
		
		private string m_connectionString;
				
		public ProgramDBHelper() {
			// A relative path, so the file is looked up in the process's current working
			// directory.
			m_connectionString = "Data Source=magneto.db3";					
		}

		public ArrayList LoadAllPrograms(int deviceType) {
			using SQLiteConnection dbConnection = new SQLiteConnection(m_connectionString);
			dbConnection.Open();
	
			// Matches programs whose Type contains "#N#" for the given type, or contains 255.
			// Example: deviceType 3 matches "#3#" or "#1#3#". InsertProgram stores "#255#", so
			// user programs appear for every device type.
			string query = "SELECT * FROM Program WHERE (Type like '%#"+deviceType+"#%' OR Type like '%255%') ORDER BY Name";
			
			ArrayList returnCompleteList = new ArrayList();
				
			SQLiteCommand command = new SQLiteCommand(query, dbConnection);
			using SQLiteDataReader reader = command.ExecuteReader();
	
			while (reader.Read()) {
				MagnetoProgram mp = new MagnetoProgram();
				mp.ID = reader.GetInt32(reader.GetOrdinal("ID"));
				mp.Name = reader.GetString(reader.GetOrdinal("Name"));
				
				returnCompleteList.Add(mp);
			}
			// Closed before LoadAllCycles runs, so only one reader is open on the connection at a
			// time.
			reader.Close();
			
			foreach(MagnetoProgram program in returnCompleteList) {				
				LoadAllCycles(dbConnection, program);				
			}
				
			dbConnection.Close();
			return returnCompleteList;
		}
		
		public ArrayList LoadUserPrograms() {
			using SQLiteConnection dbConnection = new SQLiteConnection(m_connectionString);
			dbConnection.Open();
	
			// Predefined=0 is the value InsertProgram writes, so programs added through it appear
			// here.
			string query = "SELECT * FROM Program WHERE Predefined=0 ORDER BY Name"; 
			
			ArrayList returnCompleteList = new ArrayList();
			
			SQLiteCommand command = new SQLiteCommand(query, dbConnection);
			using SQLiteDataReader reader = command.ExecuteReader();
	
			while (reader.Read()) {
				MagnetoProgram mp = new MagnetoProgram();
				mp.ID = reader.GetInt32(reader.GetOrdinal("ID"));
				mp.Name = reader.GetString(reader.GetOrdinal("Name"));
				
				returnCompleteList.Add(mp);
			}
			reader.Close();
			
			foreach(MagnetoProgram program in returnCompleteList) {				
				LoadAllCycles(dbConnection, program);				
			}
				
			dbConnection.Close();
			return returnCompleteList;
		}
		
		
		/**
		 * Loads all the cycles of a program
		 */
		private void LoadAllCycles(SQLiteConnection dbConnection, MagnetoProgram program) {
			// ID is an int, so the query text is just the number; ID 7 gives "... WHERE
			// ProgramID=7 ORDER BY POSITION".
			string query = LOAD_CYCLES_1 + program.ID + LOAD_CYCLES_2;
			ArrayList returnList = new ArrayList();
				
			SQLiteCommand command = new SQLiteCommand(query, dbConnection);
			using SQLiteDataReader reader = command.ExecuteReader();
	
			while (reader.Read()) {
				Cycles mc = new Cycles();
				mc.Duration = reader.GetInt32(reader.GetOrdinal("Duration"));
				mc.Frequency = reader.GetInt32(reader.GetOrdinal("Frequency"));
				mc.Duty = reader.GetInt32(reader.GetOrdinal("Duty"));
								
				returnList.Add(mc);
			}
			// Replaces any cycles already in the program; Intensity is not read and stays 0.
			program.Cycles = returnList;
		    reader.Close();
		}
		
		/**
		 * Insert a new user program
		 */
		public void InsertProgram(MagnetoProgram program) {
			SQLiteConnection dbConnection = new SQLiteConnection(m_connectionString);
			dbConnection.Open();
			
			string query = "INSERT INTO Program(Name,Predefined,Type) VALUES (@name,'0','#255#')";
				
			SQLiteCommand command = new SQLiteCommand(query, dbConnection);
			// A null name is stored as an empty string.
			command.Parameters.AddWithValue("@name", program.Name ?? "");
			command.ExecuteNonQuery();

			// get the id value
			query = "SELECT last_insert_rowid()";
			command = new SQLiteCommand(query, dbConnection);
			SQLiteDataReader reader = command.ExecuteReader();
			// Stays -1 if the query returns no row.
			int id=-1;
			while (reader.Read()) {
				id = reader.GetInt32(0);
			}
			reader.Close();
			
			//Insert the cycles
			int pos=0;
			// Each element must be a Cycles, or the foreach throws InvalidCastException. Positions
			// count up from 0 in list order, which is the order LoadAllCycles reads them back in.
			foreach(Cycles cycle in program.Cycles) {								
				query = "INSERT INTO Cycles(ProgramID,Frequency,Duty,Duration, Position) VALUES ("+id+","+cycle.Frequency+","+cycle.Duty+","+cycle.Duration+","+pos+")";
				command = new SQLiteCommand(query, dbConnection);
				command.ExecuteNonQuery();
				pos++;
			}
				
			dbConnection.Close();	
		}
		
		/**
		 * delete a user program
		 */
		public void DeleteProgram(int id) {
			SQLiteConnection dbConnection = new SQLiteConnection(m_connectionString);
			dbConnection.Open();
			
			// Cycle rows are removed before their program row. An unknown id deletes nothing and
			// raises no error.
			string query = "DELETE FROM Cycles WHERE ProgramID = "+id;
				
			SQLiteCommand command = new SQLiteCommand(query, dbConnection);
			command.ExecuteNonQuery();
			
			query = "DELETE FROM Program WHERE ID = "+id;
				
			command = new SQLiteCommand(query, dbConnection);
			command.ExecuteNonQuery();
			
			dbConnection.Close();	
		}
	}
}
