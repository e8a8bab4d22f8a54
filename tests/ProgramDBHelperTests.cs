/*
 * Checks ProgramDBHelper's saving, listing and deleting of programs and their cycles. Each test
 * gets a copy of magneto.db3 in a random temporary folder made the current directory, so the
 * relative path at 520 opens the copy. Dispose releases pooled connections, then removes the
 * folder.
 */
using System;
using System.Collections;
using System.Data.SQLite;
using System.IO;
using magneto;
using magneto.DataLayer;
using Xunit;

/// <summary>
/// Each test runs in a folder of its own, on a fresh copy of the shipped magneto.db3.
/// </summary>
public class ProgramDBHelperTests : IDisposable
{
    /// <summary>
    /// A random name keeps tests from sharing a database file.
    /// </summary>
    private string m_folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    private ProgramDBHelper m_helper = new ProgramDBHelper();

    public ProgramDBHelperTests()
    {
        Directory.CreateDirectory(m_folder);
        // The shipped database is copied from the build output folder.
        File.Copy(Path.Combine(AppContext.BaseDirectory, "magneto.db3"), Path.Combine(m_folder, "magneto.db3"));
        Directory.SetCurrentDirectory(m_folder);
    }

    public void Dispose()
    {
        // Pooled connections can keep the file open, so they are released before the folder is
        // deleted.
        SQLiteConnection.ClearAllPools();
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        Directory.Delete(m_folder, true);
    }

    /// <summary>
    /// Gives every cycle a duty of 50 and a duration of 10, with the frequencies in the given
    /// order.
    /// </summary>
    private MagnetoProgram Save(string name, params int[] frequencies)
    {
        MagnetoProgram program = new MagnetoProgram { Name = name };
        foreach (int frequency in frequencies)
        {
            program.Cycles.Add(new Cycles { Frequency = frequency, Duty = 50, Duration = 10 });
        }
        m_helper.InsertProgram(program);
        return program;
    }

    [Fact]
    public void SavedProgramIsListedWithItsCyclesInOrder()
    {
        Save("Schiena", 30, 12);

        // Each list holds only the saved program, so the shipped database has none in either list.
        foreach (ArrayList list in new[] { m_helper.LoadAllPrograms(3), m_helper.LoadUserPrograms() })
        {
            MagnetoProgram loaded = (MagnetoProgram)Assert.Single(list);
            Assert.Equal("Schiena", loaded.Name);
            // Cycles come back in the order they were saved, 30 then 12, not sorted.
            Assert.Equal(new[] { 30, 12 }, new[] { ((Cycles)loaded.Cycles[0]).Frequency, ((Cycles)loaded.Cycles[1]).Frequency });
            Assert.Equal(50, ((Cycles)loaded.Cycles[1]).Duty);
            Assert.Equal(10, ((Cycles)loaded.Cycles[1]).Duration);
        }
    }

    [Fact]
    public void ProgramSavedWithoutNameComesBackWithEmptyName()
    {
        Save(null, 30);

        // A null name is read back as an empty string.
        Assert.Equal("", ((MagnetoProgram)Assert.Single(m_helper.LoadUserPrograms())).Name);
    }

    [Fact]
    public void DeleteRemovesTheProgramAndItsCyclesOnly()
    {
        Save("A", 1, 2);
        Save("B", 3);
        // The first listed user program is "A", the first one saved.
        int id = ((MagnetoProgram)m_helper.LoadUserPrograms()[0]).ID;

        m_helper.DeleteProgram(id);

        MagnetoProgram left = (MagnetoProgram)Assert.Single(m_helper.LoadUserPrograms());
        Assert.Equal("B", left.Name);
        // B keeps its single cycle.
        Assert.Single(left.Cycles);
        using (SQLiteConnection connection = new SQLiteConnection("Data Source=magneto.db3"))
        {
            connection.Open();
            SQLiteCommand command = new SQLiteCommand("SELECT COUNT(*) FROM Cycles WHERE ProgramID=@id", connection);
            command.Parameters.AddWithValue("@id", id);
            // COUNT(*) comes back as a long, so it is compared with 0L; no cycle row of A remains.
            Assert.Equal(0L, command.ExecuteScalar());
        }
    }
}
