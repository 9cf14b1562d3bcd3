// Stand-in for the device: the app's native iOS plugin (NativePlugin: audio session, saving a PNG
// to the photo album, album and microphone access, the OS version) and the system's message
// dialog (MesWindow). The album is the folder Album under persistentDataPath; the dialog stays
// open until the host presses one of its buttons (MesWindow.Press).
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>The native plugin (a component the game adds; its calls are static).</summary>
public class NativePlugin : MonoBehaviour
{
	/// <summary>IsSavePngCameraRoll's answers.</summary>
	const int c_Saving = 0, c_Saved = 1, c_SaveFailed = 2;
	/// <summary>IsAlbumAccess's answers: allowed, or denied (the album cannot be written).</summary>
	const int c_AccessAllowed = 0, c_AccessDenied = 2;

	static int s_SaveState = c_Saving;

	static string AlbumPath { get { return Path.Combine(Application.persistentDataPath, "Album"); } }

	/// <summary>Sets the audio session so that the app's sound plays.</summary>
	public static void setAudioPlay() { Engine.Report("device", "audio session: play"); }

	/// <summary>
	/// Copies the PNG file at path into the album (under its own file name). It fails when the
	/// file is missing or the album cannot be written; IsSavePngCameraRoll then says 2.
	/// </summary>
	public static void SavePngCameraRoll(string path)
	{
		s_SaveState = c_Saving;
		try {
			Directory.CreateDirectory(AlbumPath);
			string dest = Path.Combine(AlbumPath, Path.GetFileName(path));
			File.Copy(path, dest, true);
			s_SaveState = c_Saved;
			Engine.Report("file", dest);
		} catch (Exception e) {
			s_SaveState = c_SaveFailed;
			Engine.Report("device", "album save failed: " + e.Message);
		}
	}

	/// <summary>The last album save: 0 saving (or none finished yet), 1 saved, 2 failed.</summary>
	public static int IsSavePngCameraRoll() { return s_SaveState; }

	/// <summary>0 when the album can be reached (its folder exists or can be made), else 2 (denied).</summary>
	public static int IsAlbumAccess()
	{
		try { Directory.CreateDirectory(AlbumPath); return c_AccessAllowed; }
		catch (Exception) { return c_AccessDenied; }
	}

	/// <summary>True when the device has a microphone.</summary>
	public static bool EnableMicrophone() { return Microphone.devices.Length > 0; }

	/// <summary>True when SystemInfo.operatingSystem names iOS 7.</summary>
	public static bool isiOS7()
	{
		Match m = Regex.Match(SystemInfo.operatingSystem, @"iPhone OS (\d+)");
		return m.Success && m.Groups[1].Value == "7";
	}

	/// <summary>Forgets the last save (Engine.Reset's call).</summary>
	internal static void Reset() { s_SaveState = c_Saving; }
}

/// <summary>
/// The system's message dialog: one at a time, with one button (SetMessage) or two
/// (SetMesSelect). It stays open until the host presses a button; CheckMessageEnd then gives the
/// button's number until MessageClr or the next dialog.
/// </summary>
public static class MesWindow
{
	/// <summary>An open dialog as the player sees it.</summary>
	public class Dialog
	{
		public string Title { get; private set; }
		public string Message { get; private set; }
		/// <summary>1 (OK) or 2 (button 1 and button 2).</summary>
		public int Buttons { get; private set; }
		internal Dialog(string title, string message, int buttons) { Title = title; Message = message; Buttons = buttons; }
	}

	static Dialog s_Current;
	static int s_Pressed;

	/// <summary>The open dialog, or null when none is open (for the host).</summary>
	public static Dialog Current { get { return s_Current; } }

	/// <summary>The host presses button n (1 or 2) of the open dialog; false when there is no such button.</summary>
	public static bool Press(int n)
	{
		if (s_Current == null || n < 1 || n > s_Current.Buttons) return false;
		s_Current = null;
		s_Pressed = n;
		Engine.Report("dialog", "pressed " + n);
		return true;
	}

	/// <summary>Closes any dialog and forgets any answer.</summary>
	public static void Initialize() { MessageClr(); }

	public static void SetMessage(string title, string message) { Open(title, message, 1); }
	public static void SetMesSelect(string title, string message) { Open(title, message, 2); }

	static void Open(string title, string message, int buttons)
	{
		s_Current = new Dialog(title ?? string.Empty, message ?? string.Empty, buttons);
		s_Pressed = 0;
		Engine.Report("dialog", "open (" + buttons + (buttons == 1 ? " button) " : " buttons) ") + s_Current.Title + ": " + s_Current.Message);
	}

	/// <summary>0 while the dialog is open (or none was answered), else the number of the button pressed.</summary>
	public static int CheckMessageEnd() { return s_Pressed; }

	/// <summary>Closes the dialog and forgets the answer.</summary>
	public static void MessageClr() { s_Current = null; s_Pressed = 0; }

	/// <summary>Closes any dialog (Engine.Reset's call).</summary>
	internal static void Reset() { MessageClr(); }
}
