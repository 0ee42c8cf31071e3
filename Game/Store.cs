// Store: the app stores PandoraManager can bill through (StoreInfo, _targetStore, initIAPStore).
public enum Store
{
	GooglePlay,
	Tstore,
	SamSung,
	AppStore
}
