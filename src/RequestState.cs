/// <summary>
/// Possible states of a request: finished, waiting, paused or cancelled.
/// </summary>
public enum RequestState
{
	DONE,
	PENDING,
	PAUSED,
	CANCELLED
}
