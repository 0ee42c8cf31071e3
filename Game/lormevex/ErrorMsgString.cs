// lormevex.ErrorMsgString: the client's table of error codes (LormevexOrgServer.ServerError and
// LormevexServerConnecter), each with the text shown and its level: 0 = the player is told and
// play goes on, 1 = the player is told and the game goes back to its start.
using System.Collections.Generic;

namespace lormevex
{
	public class ErrorMsgString
	{
		public string msg;
		public int errlevel;

		public ErrorMsgString(string msg, int errlevel)
		{
			this.msg = msg;
			this.errlevel = errlevel;
		}

		public static readonly Dictionary<int, ErrorMsgString> msgDic = new Dictionary<int, ErrorMsgString>
		{
			// the request could not be made or the server answered with an HTTP error
			{ 10001, new ErrorMsgString("서버와 연결할 수 없습니다.\n네트워크 상태를 확인한 후\n다시 시도해 주세요.", 0) },
			// the game-start key the server sent back does not match (LormevexOrgServer.sendStartComplete)
			{ 10002, new ErrorMsgString("게임 시작 정보가 올바르지 않습니다.\n게임을 다시 시작합니다.", 1) },
			// no reply within the request's time-out
			{ 10003, new ErrorMsgString("서버의 응답이 없습니다.\n잠시 후 다시 시도해 주세요.", 0) },
			// the reply's hash does not match its body
			{ 10004, new ErrorMsgString("받은 정보가 올바르지 않습니다.\n게임을 다시 시작합니다.", 1) },
			// the sign-in service did not give my info or the friend list (LormevexOrgServer.onKakaoErr)
			{ 10005, new ErrorMsgString("카카오 정보를 받지 못했습니다.\n게임을 다시 시작합니다.", 1) },
			// the reply could not be read as the command's reply
			{ 10006, new ErrorMsgString("서버의 응답을 읽을 수 없습니다.\n잠시 후 다시 시도해 주세요.", 0) },
		};
	}
}
