
/// <summary>
/// Stage controller contract covering entering, leaving, clearing, updating and switching role by
/// avatar uid.
/// </summary>
public interface IStageController
{
    void Clear();
    void EnterStage();
    void LeaveStage();
    void SetRealLeaveStage(bool isReal);
    void ChangeRole(int avatarUid);
    void Update();
}
