// Ad: the ad networks PandoraManager.regAd registers with the phone's plug-in.
public enum Ad
{
	ADAM,
	ADMOB,
	ADPOST,
	CAULY
}
