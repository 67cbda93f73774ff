//provides progress and state info about an uploading jaeger
public class UploadHandle : Handle	
{

	/// <summary>
	/// Stays false when the upload fails; progress reaches 1 either way.
	/// </summary>
	public bool isValid { get; private set; }	// after done, is data valid
	public float progress { get; set; }		// 0 to 1

	public void MarkValid()
	{
		isValid = true;
	}
}
