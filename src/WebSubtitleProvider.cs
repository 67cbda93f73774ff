using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Downloads an index of subtitle files and parses each into SubBlock arrays keyed by file name
/// without extension. Nothing is readable until Load has finished.
/// </summary>
public class WebSubtitleProvider
{
	// Path of the subtitles
	private const string PATH = "external/text";

	// Extension of the subtitle files
	private const string EXTENSION = ".srt";
	
	// Loaded subtitles. The "Id" here is the name of the files, WITHOUT the extension
	private Dictionary<string, SubBlock[]> subtitles;

	// Constructor
	public WebSubtitleProvider()
	{
		;
	}

	// Get all subtitles in a file
	public SubBlock[] GetSubtitles(string id)
	{
		// Check if initialized
		if (this.subtitles == null)
		{
			throw new InvalidOperationException("The subtitles aren't loaded yet");
		}

		// Check if contains the subtitle
		if (!this.subtitles.ContainsKey(id))
		{
			throw new ArgumentException(string.Format("[SubtitleProvider] There is no subtitle with id: {0}. Check if there is a .srt file for that id in the correct folder", id));
		}

		// Return it
		return this.subtitles[id];
	}
	
	// Get a single subtitle block from a file
	public SubBlock GetSubtitle(string id, int num)
	{
		// Check if initialized
		if (this.subtitles == null)
		{
			throw new InvalidOperationException("The subtitles aren't loaded yet");
		}
		
		// Throws if no block has this sequence number, since First has no default.
		return GetSubtitles(id).Where(s => s.seqNumber == num).First();
	}

	// Load the subtitles
	public Coroutine Load()
	{
		return Coroutines.Run(this.Parse());
	}

	// Parse the subtitle files and load them in memory
	private IEnumerator Parse()
	{
		// Get the list of files
		WWW getFiles = new WWW(PATH + "/subtitles.php");
		yield return getFiles;
		
		// On a failed index download the dictionary stays null, so later lookups keep throwing
		// InvalidOperationException.
		if (getFiles.error != null) {
			UnityEngine.Debug.LogWarning("Error downloading subtitle index json from server, error: " + getFiles.error);
			yield break;
		}
		
		UnityEngine.Debug.Log(getFiles.text);
		var ht = (Hashtable)JSON.JsonDecode(getFiles.text);
		if (!ht.ContainsKey("files"))
		{
			UnityEngine.Debug.LogWarning("The subtitle index json retreived from server has an invallid format");
			yield break;
		}
		
		var files = (ht["files"] as ArrayList).Cast<string>().Select(str => str).ToArray();
		
		// Create the collection
		this.subtitles = new Dictionary<string, SubBlock[]>();
		foreach (var file in files)
		{
			// Get the file name without the extension
			var name = file.Replace(EXTENSION, string.Empty);

			// Parse the files
			var url = PATH + "/" + file;
			List<SubBlock> subs = new List<SubBlock>();
			// Files are fetched one after another; each download finishes before the next starts.
			yield return Coroutines.Run(this.ParseSubtitle(url, subs));
			
			// Add to the collection
			this.subtitles.Add(name, subs.ToArray());
		}
		
		yield break;
	}
	
	// Download and parse a subtitle file
	private IEnumerator ParseSubtitle(string path, List<SubBlock> subs)
	{
		var url = path;
		
		
		WWW download = new WWW( url );
		yield return download;
		if (download.error != null) {
            throw new Exception(string.Format("Error downloading file at {0}, error: {1}", url, download.error));
		}
		
		// Try to parse it
		try
		{
			// Create the parser
			ISubtitleParser parser = new SRTParser(download.text, 4);
			
			// Read the entire file, and add it to the list
			SubBlock lastBlock = null;
			// NextBlock returns null at the end of the file, which ends the loop.
			do
			{
				// Get the subtitle
				lastBlock = parser.NextBlock();
				if (lastBlock != null)
				{
					subs.Add(lastBlock);
				}
				
			} while (lastBlock != null);
		}
		catch (Exception ex)
		{
			// Any parser error is rethrown as FormatException carrying the file path.
			throw new FormatException(string.Format("[SubtitleParser] Error parsing subtitle file: {0}, error: {1}", path, ex.Message));
		}
	}
}
