/// <summary>
/// Plain holder of two public flags; BridgeGirl sets isNowEffect before firing its scenario.
/// </summary>
public class StatusManager
{
	//演出中は入力を受け付けない
	public bool isNowEffect = false;
	//ステージ回転中
	public bool isNowTurnGround = false;
}
