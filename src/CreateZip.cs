using System.IO;
using System.IO.Compression;

/// <summary>
/// Writes a zip of the given files, each under its own file name.
/// </summary>
public static class CreateZip {

	public static void Main(string zipPath, string[] files){
		using (ZipArchive zip = ZipFile.Open (zipPath, ZipArchiveMode.Create)) {
			foreach (string f in files) {
				zip.CreateEntryFromFile (f, Path.GetFileName (f));
			}
		}
	}
}
