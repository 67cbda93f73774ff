using UnityEngine;

// Grid of the library's posters; the first poster is selected from the start.
public class PostersGrid : OnGUIGrid
{
	public PostersLibrary library;

	public PosterItem currentPoster { get { return _currentItem as PosterItem; } }

	void Start()
	{
		InitGrid();
		foreach (PosterItem poster in library.posters)
			AddItem(poster);
		SetGridSettings();
		_currentItem = items[0];
	}
}
