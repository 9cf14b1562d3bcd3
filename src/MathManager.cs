using System;

/// <summary>
/// 数値計算クラス.
/// Static helpers shared by the managers: stepping a value toward a target, random numbers,
/// rounding, time conversions (hours, minutes and seconds to DateTime ticks and back) and the
/// small integer and sinc functions the sound filters use. It uses no engine type.
/// </summary>
public static class MathManager
{
	/// <summary> クラス名取得 </summary>
	private const string c_ClassName = "MathManager";

	/// <summary> 1秒のティック数 (DateTime ticks, 100 ns each) </summary>
	private const long c_TicksPerSec = TimeSpan.TicksPerSecond;

	/// <summary>
	/// The one random source of the game. System.Random is not thread safe, so every draw takes
	/// m_RandomLock; the sound code may draw from another thread than the frame loop.
	/// </summary>
	private static readonly Random m_Random = new Random();
	private static readonly object m_RandomLock = new object();

	//-----------------------------------------------------
	//--- 値を目標値に近づける ---
	//-----------------------------------------------------
	/// <summary>
	/// Moves now one step toward target without passing it, and returns true when now changed.
	/// Returns false once now equals target, and also when step is 0 (nothing moves).
	/// Only the size of step counts: callers store it as (now - target) / frames, so its sign is
	/// often the opposite of the direction of travel (ItemManager, UIManager, FadeManager).
	/// For example now 0.05, target 0, step 0.005 reaches 0 in about ten calls (float rounding
	/// may leave a last short step, clamped onto the target); the call that lands returns true
	/// and every later call returns false.
	/// </summary>
	public static bool ConvergenceValue(ref float now, float target, float step)
	{
		if (now == target) {
			return false;
		}

		float move = Math.Abs(step);
		// A zero (or NaN) step leaves the value where it is.
		if (!(move > 0.0f)) {
			return false;
		}

		if (now < target) {
			now += move;
			if (now > target) {
				now = target;
			}
		} else {
			now -= move;
			if (now < target) {
				now = target;
			}
		}
		return true;
	}

	//-----------------------------------------------------
	//--- 乱数 ---
	//-----------------------------------------------------
	/// <summary>
	/// A random index from 0 to max - 1 (Rand(7) gives 0 to 6). A max of 0 or less gives 0.
	/// </summary>
	public static int Rand(int max)
	{
		if (max <= 0) {
			return 0;
		}
		lock (m_RandomLock) {
			return m_Random.Next(max);
		}
	}

	/// <summary>
	/// A random integer from min to max, both ends included (Rand(0, 99) gives one of 100
	/// values). The ends may be given in either order.
	/// </summary>
	public static int Rand(int min, int max)
	{
		if (min > max) {
			int tmp = min;
			min = max;
			max = tmp;
		}
		lock (m_RandomLock) {
			return (int)m_Random.NextInt64(min, (long)max + 1);
		}
	}

	/// <summary>
	/// A random value between min and max. The ends may be given in either order:
	/// Rand(-9f, -10f) gives a value from -10 to -9. Equal ends give that value.
	/// </summary>
	public static float Rand(float min, float max)
	{
		double rate;
		lock (m_RandomLock) {
			rate = m_Random.NextDouble();
		}
		return (float)(min + (max - (double)min) * rate);
	}

	//-----------------------------------------------------
	//--- 切り上げ・切り捨て ---
	//-----------------------------------------------------
	/// <summary>
	/// The smallest whole number not below value (2.1 gives 3, -2.9 gives -2).
	/// </summary>
	public static float RoundUp(float value)
	{
		return MathF.Ceiling(value);
	}

	/// <summary>
	/// The largest whole number not above value (2.9 gives 2, -2.1 gives -3).
	/// </summary>
	public static float RoundDown(float value)
	{
		return MathF.Floor(value);
	}

	//-----------------------------------------------------
	//--- 時間変換 ---
	//-----------------------------------------------------
	/// <summary>
	/// A span of hours, minutes and seconds as DateTime ticks (1 second = 10,000,000 ticks).
	/// The parts need not be in range: (0, 0, 90) is 90 seconds.
	/// </summary>
	public static long ConvHHMMSS2Ticks(long hh, long mm, long ss)
	{
		return ConvHHMMSS2Sec(hh, mm, ss) * c_TicksPerSec;
	}

	/// <summary>
	/// A span of hours, minutes and seconds in seconds: (1, 2, 3) gives 3723.
	/// </summary>
	public static long ConvHHMMSS2Sec(long hh, long mm, long ss)
	{
		return (hh * 60 + mm) * 60 + ss;
	}

	/// <summary>
	/// A span of DateTime ticks counted in whole hours, whole minutes and whole seconds, each the
	/// whole span in that unit (truncated toward zero), not a clock reading: 3723 seconds gives
	/// hh 1, mm 62, ss 3723. The callers (SceneManager_Generation.cs GenerateGalviro, CheckInsectPest)
	/// use ss as the elapsed seconds and divide by it, so ss must be the total. A negative span
	/// gives negative counts.
	/// </summary>
	public static void ConvTicks2HHMMSS(long ticks, ref long hh, ref long mm, ref long ss)
	{
		ss = ticks / c_TicksPerSec;
		mm = ss / 60;
		hh = ss / (60 * 60);
	}

	//-----------------------------------------------------
	//--- 整数・信号処理用 ---
	//-----------------------------------------------------
	/// <summary>
	/// The base-2 logarithm of value, rounded down (1024 gives 10, 1000 gives 9). Used by the FFT
	/// to count the stages of a power-of-two size. A value below 1 gives 0.
	/// </summary>
	public static int Log2(int value)
	{
		int result = 0;
		while (value > 1) {
			value >>= 1;
			result++;
		}
		return result;
	}

	/// <summary>
	/// 2 to the power n, for n from 0 to 30 (10 gives 1024). A negative n gives 0, the whole part
	/// of the fraction 2^n; an n above 30 does not fit in an int and throws.
	/// </summary>
	public static int Pow2(int n)
	{
		if (n < 0) {
			return 0;
		}
		if (n > 30) {
			throw new ArgumentOutOfRangeException("n", n, c_ClassName + ".Pow2: 2^n does not fit in an int");
		}
		return 1 << n;
	}

	/// <summary>
	/// The unnormalised sinc function sin(x) / x, with its limit 1 at x = 0. Callers pass
	/// PI * t for the normalised form.
	/// </summary>
	public static float Sinc(float x)
	{
		if (x == 0.0f) {
			return 1.0f;
		}
		return MathF.Sin(x) / x;
	}
}
