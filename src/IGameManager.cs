/// <summary>
/// Data managers such as GameEventManager implement this interface, and InitInfo resets their
/// state.
/// </summary>
public interface IGameManager
{
    void InitInfo();
}
