/// <summary>
/// Stage contract exposing only the uid of its avatar, as an int.
/// </summary>
public interface IStage
{
    int GetAvatarUid();
}
