// KakaoUser: a sign-in (Kakao) user as PandoraManager builds it from the platform's JSON (the
// local user, friends and app friends) and LormevexOrgServer reads it for INIT and the friend list.
public class KakaoUser
{
	public string userID = string.Empty;
	public string nickname = string.Empty;
	/// <summary>The name the friend list shows (the friend nickname, else the nickname).</summary>
	public string f_Nick = string.Empty;
	public string image_url = string.Empty;
	public bool messageBlock;
}
