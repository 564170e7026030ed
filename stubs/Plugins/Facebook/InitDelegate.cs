// Stand-in for the Facebook SDK for Unity's InitDelegate (Facebook.Unity).

namespace Facebook.Unity
{
	public delegate void InitDelegate();
}
