/// <summary>
/// In-game tutorial message ids, used as ints. They start at 600 to stay clear of TDMessageType,
/// which shares the message table.
/// </summary>
public enum TutorialMessageType
{
    OnSelectGround = 600,
    OnViewConfirm,
    OnViewCancel,
    OnConfirmTower,
    OnStartWave,
    OnEnoughGold,
    OnUseSkill
}
