// Stand-in for the Unity engine's audio (UnityEngine): clips holding real samples, sources that
// play for their clip's length, and a microphone that records from the WAV file the host names
// (Engine.MicrophoneFile); without one there is no microphone device.
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		float[] m_Data;
		int m_Channels;
		int m_Frequency;
		internal Action m_Refresh;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return Create(name, lengthSamples, channels, frequency, stream);
		}
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, m_Data = new float[lengthSamples * channels], m_Channels = channels, m_Frequency = frequency };
		}

		internal int samples { get { return m_Data.Length / m_Channels; } }
		internal int frequency { get { return m_Frequency; } }
		internal float length { get { return m_Frequency > 0 ? (float)samples / m_Frequency : 0f; } }

		/// <summary>Copies samples out from offsetSamples on, wrapping round the clip's end.</summary>
		public bool GetData(float[] data, int offsetSamples)
		{
			if (m_Refresh != null) m_Refresh();
			if (m_Data.Length == 0) return false;
			int start = offsetSamples * m_Channels;
			for (int i = 0; i < data.Length; i++) data[i] = m_Data[((start + i) % m_Data.Length + m_Data.Length) % m_Data.Length];
			return true;
		}
		public bool SetData(float[] data, int offsetSamples)
		{
			if (m_Data.Length == 0) return false;
			int start = offsetSamples * m_Channels;
			for (int i = 0; i < data.Length; i++) m_Data[(start + i) % m_Data.Length] = data[i];
			return true;
		}
	}

	public class AudioListener : Behaviour { }

	/// <summary>Plays a clip for its length (over the pitch), or for ever when looping; each start is reported.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float pitch = 1f;
		public float volume = 1f;
		float m_End = -1f;

		public void Play()
		{
			if (clip == null) return;
			m_End = Time.realtimeSinceStartup + clip.length / Math.Max(Math.Abs(pitch), 0.01f);
			Engine.Report("sound", clip.name + " volume " + volume.ToString("0.00") + (loop ? " loop" : "") + (mute ? " muted" : ""));
		}
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null) return;
			Engine.Report("sound", clip.name + " volume " + (volume * volumeScale).ToString("0.00") + (mute ? " muted" : ""));
		}
		public void Stop() { m_End = -1f; }
		public bool isPlaying { get { return m_End >= 0f && (loop || Time.realtimeSinceStartup < m_End); } }
	}

	/// <summary>The microphone: the host's WAV file, heard as time passes from Start on.</summary>
	public static class Microphone
	{
		static AudioClip s_Clip;
		static float s_Start;
		static bool s_Loop;
		static float[] s_Voice;
		static int s_Written;

		internal static void Reset() { s_Clip = null; s_Voice = null; }

		public static string[] devices
		{
			get { return string.IsNullOrEmpty(Engine.MicrophoneFile) ? new string[0] : new string[] { "host microphone" }; }
		}

		public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq)
		{
			minFreq = 0;
			maxFreq = 0;
		}

		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			if (devices.Length == 0) return null;
			s_Voice = ReadWave(Engine.MicrophoneFile, frequency);
			s_Clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
			s_Clip.m_Refresh = Fill;
			s_Start = Time.realtimeSinceStartup;
			s_Loop = loop;
			s_Written = 0;
			return s_Clip;
		}

		public static void End(string deviceName) { if (s_Clip != null) { Fill(); s_Clip.m_Refresh = null; } s_Clip = null; }
		public static bool IsRecording(string deviceName) { return s_Clip != null && (s_Loop || Heard() < s_Clip.samples); }

		/// <summary>The sample the recording has reached in its clip.</summary>
		public static int GetPosition(string deviceName)
		{
			if (s_Clip == null) return 0;
			Fill();
			int n = Heard();
			return s_Loop ? n % s_Clip.samples : Math.Min(n, s_Clip.samples);
		}

		static int Heard() { return (int)((Time.realtimeSinceStartup - s_Start) * s_Clip.frequency); }

		/// <summary>Writes what the microphone heard since the last call into the clip: the voice, then silence.</summary>
		static void Fill()
		{
			if (s_Clip == null) return;
			int upTo = s_Loop ? Heard() : Math.Min(Heard(), s_Clip.samples);
			float[] one = new float[1];
			for (; s_Written < upTo; s_Written++) {
				one[0] = s_Written < s_Voice.Length ? s_Voice[s_Written] : 0f;
				s_Clip.SetData(one, s_Written % s_Clip.samples);
			}
		}

		/// <summary>A PCM WAV file as mono samples at the given rate.</summary>
		static float[] ReadWave(string path, int frequency)
		{
			byte[] b = File.ReadAllBytes(path);
			int channels = 1, rate = frequency, bits = 16, pos = 12;
			while (pos + 8 <= b.Length) {
				string id = System.Text.Encoding.ASCII.GetString(b, pos, 4);
				int size = BitConverter.ToInt32(b, pos + 4);
				if (id == "fmt ") {
					channels = BitConverter.ToInt16(b, pos + 10);
					rate = BitConverter.ToInt32(b, pos + 12);
					bits = BitConverter.ToInt16(b, pos + 22);
				} else if (id == "data") {
					int bytes = bits / 8;
					int frames = Math.Min(size, b.Length - pos - 8) / (bytes * channels);
					int outLen = (int)((long)frames * frequency / rate);
					float[] mono = new float[outLen];
					for (int i = 0; i < outLen; i++) {
						int f = (int)((long)i * rate / frequency);
						int at = pos + 8 + f * bytes * channels;
						mono[i] = bits == 16 ? BitConverter.ToInt16(b, at) / 32768f : (b[at] - 128) / 128f;
					}
					return mono;
				}
				pos += 8 + size + (size & 1);
			}
			return new float[0];
		}
	}
}
