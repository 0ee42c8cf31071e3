// lormevex.ServerStateMsg: the sign-in and start steps LormevexOrgServer reports through its
// onServerState callback; the texts are what the title screen shows for each step.
namespace lormevex
{
	public static class ServerStateMsg
	{
		public const string KAKAO_LOGIN_CHECK = "로그인 정보를 확인하고 있습니다.";
		public const string KAKAO_LOGIN = "로그인 중 입니다.";
		public const string KAKAO_LOGOUT = "로그인이 필요합니다.";
		public const string KAKAO_GET_MYINFO = "내 정보를 받고 있습니다.";
		public const string KAKAO_GET_FREINDS_LIST = "친구 목록을 받고 있습니다.";
		public const string GAME_SEVER_AUTH = "게임 서버에 접속하고 있습니다.";
		public const string GAME_SEVER_INIT = "게임 정보를 받고 있습니다.";
	}
}
