/*
 * Checks that getStringDuration writes minutes as Italian hours and minutes, leaving out zero
 * parts.
 */
using magneto.DataLayer;
using Xunit;

public class HistoryTests
{
    [Theory]
    [InlineData(120, "2 ore")]
    [InlineData(121, "2 ore e 1 minuti")]
    [InlineData(45, "45 minuti")]
    public void DurationReadsInHoursAndMinutes(int minutes, string words)
    {
        Assert.Equal(words, History.getStringDuration(minutes));
    }
}
