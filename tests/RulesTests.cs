/*
 * Checks MathManager and StringManager rules on their own, with no game running: stepping toward a
 * target, inclusive random bounds, time conversions, and message names from an id plus an offset.
 */
using System;
using Xunit;

/// <summary>The game's own rules that the jobs rest on: stepping, random bounds, time spans, message offsets.</summary>
public class RulesTests
{
	[Fact]
	public void ConvergenceValueStepsToTheTargetAndStops()
	{
		float now = 0.05f;
		int moves = 0;
		while (MathManager.ConvergenceValue(ref now, 0f, 0.005f)) moves++;
		Assert.Equal(0f, now);
		Assert.InRange(moves, 10, 11);
		Assert.False(MathManager.ConvergenceValue(ref now, 0f, 0.005f));
		float up = 0f;
		// A negative step still moves toward the target: 0 to 0.75, then clamped to 1, and the
		// landing call still returns true.
		Assert.True(MathManager.ConvergenceValue(ref up, 1f, -0.75f));
		Assert.True(MathManager.ConvergenceValue(ref up, 1f, -0.75f));
		Assert.Equal(1f, up);
	}

	[Fact]
	public void RandStaysInItsBounds()
	{
		bool sawMin = false, sawMax = false;
		for (int i = 0; i < 2000; i++) {
			int index = MathManager.Rand(7);
			Assert.InRange(index, 0, 6);
			int both = MathManager.Rand(2, 4);
			Assert.InRange(both, 2, 4);
			sawMin |= both == 2; sawMax |= both == 4;
			// With the high bound given first, results must still fall between -10 and -9.
			Assert.InRange(MathManager.Rand(-9f, -10f), -10f, -9f);
		}
		Assert.True(sawMin && sawMax);
	}

	[Fact]
	public void TimeSpansConvertBothWays()
	{
		Assert.Equal(3723L, MathManager.ConvHHMMSS2Sec(1, 2, 3));
		Assert.Equal(3723L * TimeSpan.TicksPerSecond, MathManager.ConvHHMMSS2Ticks(1, 2, 3));
		long hh = 0, mm = 0, ss = 0;
		// The outputs are totals, not remainders: 3723 s gives 62 minutes and 1 hour.
		MathManager.ConvTicks2HHMMSS(MathManager.ConvHHMMSS2Ticks(1, 2, 3), ref hh, ref mm, ref ss);
		Assert.Equal(3723L, ss);
		Assert.Equal(62L, mm);
		Assert.Equal(1L, hh);
	}

	[Fact]
	public void MessageOffsetsLandInTheirOwnGroup()
	{
		Assert.Equal("M040_00", StringManager.GetMessage(StringManager.eMesID.M040_00, 0));
		Assert.Equal("M040_00+29", StringManager.GetMessage(StringManager.eMesID.M040_00, 29));
		Assert.Equal("M017_00+29", StringManager.GetMessage(StringManager.eMesID.M017_00, 29));
		Assert.Equal("M011_01+58", StringManager.GetMessage(StringManager.eMesID.M011_01, 58));
		Assert.Equal("M016_01+2", StringManager.GetMessage(StringManager.eMesID.M016_01, 2));
		// Raw values 79 and 87, eight apart, name messages eight apart in group M005.
		Assert.Equal("M005_11", StringManager.GetMessage((StringManager.eMesID)79, 0));
		Assert.Equal("M005_19", StringManager.GetMessage((StringManager.eMesID)87, 0));
		Assert.Contains("{0}", StringManager.GetMessage(StringManager.eMesID.M100_00, 0));
		StringManager.MessageItem item = StringManager.GetMessageItem(StringManager.eMesID.M009_01, 0);
		Assert.Equal(UnityEngine.TextAnchor.MiddleCenter, item.m_Anchor);
		Assert.Equal(1f, item.m_ColA);
		Assert.Equal(0f, item.m_BColA);
	}
}
