// LODManager picks the highest value whose range reaches, so more detail is higher; the default is LOW_DETAIL.
public enum LODMode
{
	LOW_DETAIL,
	HIGH_DETAIL
}
