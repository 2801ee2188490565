// Stand-in for the Facebook Unity SDK types (Facebook.Unity) that the SDK files kept in the tree
// (002_Com/src/Facebook) name but do not hold; compiled into Millennium, beside those files.
// Nothing in the game calls Facebook, so these are the bare types.
namespace Facebook.Unity
{
	public class AccessToken
	{
	}

	public interface IFacebook
	{
	}

	public interface IFacebookCallbackHandler
	{
	}

	public interface IAppInviteResult : IResult
	{
	}
}
