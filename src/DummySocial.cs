/// <summary>
/// Social manager for a login without a social service (guest, Brirevan): records the counts,
/// reports nothing.
/// </summary>
public class DummySocial : SocialBase
{
	public DummySocial() : base()
	{
	}
}
