using System;
using JsonFx.Json;

namespace lormevex
{
    public class MsgData
    {
        public GameUser userData;
        public string orgMsg = string.Empty;
        public string textMsg = string.Empty;
        public string type = string.Empty;

        /*{
		"data":{
		    "ret_code":"200",
		    "f_code":"200", 
		    "info": [
		        [1383132005000, "1383020067:retain", {"type":"text", "text":"ttttttt", "params":{}}],
		        [1383132005000, "1383044030:retain", {"type":"text", "text":"asdfasdfsa", "params":{}}],
		        [1383132005000, "1383205213:retain", {"type":"text", "text":"그을리지만 이불밖은 아직 위험해..", "params":{}}],
		        [1383132005000, "1383282263:retain", {"type":"text", "text":"를 응원합니다 ㅂㄱ", "params":{}}]
		    ]
		}
        }*/
        public MsgData( string key, P_Message msg )
        {            
            // The sender id is the part of the key before the first ':'. A key with no ':' is used
            // whole, and a null key throws here.
            string s = key.Split( ':' )[ 0 ];
			
            // Messages keyed "SYSTEM" have no sender, so userData stays null and readers must
            // check for it.
            if( s == "SYSTEM" )
            {
                userData = null;
            }
            else
            {
                userData = GAME_DATA.getUser( s );
            }

            // The full key is kept so the part after the sender id is still available.
            orgMsg = key;
            type = msg.type;
            textMsg = msg.text;
        }
    }
}
