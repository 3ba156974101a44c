// Part of the stand-in for the game's server: the patch service (Patchs), the version check and the files it hands out.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

static partial class GameServer
{
	// Patchs: 5 asks for the version, 4 for the list of files.
	const byte PATCH_VERSION = 5;
	const byte PATCH_FILES = 4;
	// The asset bundles the game loads from persistentDataPath (T3Lua, ASound, AMiscGame); each is a zip whose
	// entries are the files in Patch/<bundle>/ beside this program's project (a text asset "x.lua" is the file x.lua.txt,
	// as in Unity), none where there is no such folder.
	static readonly string[] BUNDLES = { "lua1", "item", "sound", "girl", "event", "atlasfullimage", "worldchallenge", "cardpack", "uniform", "help_ENG", "help_JAP", "help_THAI", "help_INNI", "data3d" };
	// Patchs.PatchProcess: option 1 unpacks a bundle's text files, any other saves the file as it is.
	const byte PATCH_SAVE = 0;
	static string _strPatchDir;

	// The bundles as the game's files <bundle>.android.unity3d, in a folder of this run's; the patch hands them out
	// as file:// addresses, this server being on the game's machine.
	static string WriteBundles()
	{
		string strSource = null;
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null && strSource == null; d = d.Parent)
			if (Directory.Exists(Path.Combine(d.FullName, "Patch")))
				strSource = Path.Combine(d.FullName, "Patch");
		string strDir = Directory.CreateTempSubdirectory("gameserver-patch-").FullName;
		foreach (string strBundle in BUNDLES)
			using (ZipArchive zip = ZipFile.Open(Path.Combine(strDir, strBundle + ".android.unity3d"), ZipArchiveMode.Create))
				if (strSource != null && Directory.Exists(Path.Combine(strSource, strBundle)))
					foreach (string strFile in Directory.GetFiles(Path.Combine(strSource, strBundle)))
						zip.CreateEntryFromFile(strFile, Path.GetFileName(strFile));
		return strDir;
	}

	/// <summary>
	/// The version check: the version given to the server; a client whose file version is below the
	/// number of bundles asks for the files (one version each, in order) and fetches them.
	/// </summary>
	static void OnPatch(Session session, byte[] abyBody)
	{
		CIn kIn = new CIn(abyBody);
		byte byType;
		kIn.Pop(out byType);
		if (byType != PATCH_VERSION && byType != PATCH_FILES)
		{
			Log(session.strPeer, "<- patch message " + byType + ": not stood in for, left unanswered");
			return;
		}

		int iGameType;
		int iLenOS;
		byte[] abyOS;
		int iFileVersion;
		int iLenApp;
		byte[] abyApp;
		kIn.Pop(out iGameType).Pop(out iLenOS, out abyOS).Pop(out iFileVersion).Pop(out iLenApp, out abyApp);
		Log(session.strPeer, "<- patch " + (byType == PATCH_VERSION ? "version check" : "files request") + ": game type " + iGameType + ", os " + Encoding.UTF8.GetString(abyOS).TrimEnd('\0')
			+ ", file version " + iFileVersion + ", app version " + Encoding.UTF8.GetString(abyApp).TrimEnd('\0'));

		int iFiles = Math.Max(0, BUNDLES.Length - iFileVersion);
		COut kOut = new COut();
		if (byType == PATCH_VERSION)
		{
			// Patchs.OnReceive reads: type, result (0 fails), two ints it skips, the full-download
			// flag, the number of files, an int it skips, then the app version as length and text.
			kOut.Push(PATCH_VERSION).Push((byte)1).Push(iGameType).Push(iFileVersion).Push((byte)0).Push(iFiles).Push(BUNDLES.Length).AddString(_strVersion);
			session.Send(SERVICE_PATCH, kOut.ToArray());
			Log(session.strPeer, "  -> patch version: result 1, full 0, files " + iFiles + ", app version " + _strVersion);
			return;
		}
		// Per file: its version, address, file name, size, checksum and option.
		kOut.Push(PATCH_FILES).Push((byte)1).Push(iFiles);
		for (int i = iFileVersion; i < BUNDLES.Length; i++)
		{
			string strName = BUNDLES[i] + ".android.unity3d";
			string strPath = Path.Combine(_strPatchDir, strName);
			kOut.Push(i + 1).AddString(new Uri(strPath).AbsoluteUri).AddString(strName).Push((int)new FileInfo(strPath).Length).Push(0).Push(PATCH_SAVE);
		}
		session.Send(SERVICE_PATCH, kOut.ToArray());
		Log(session.strPeer, "  -> patch files: " + iFiles + " bundles from " + _strPatchDir);
	}
}
