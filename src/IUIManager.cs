/// <summary>
/// Every panel implements this interface, so Game can call Init once and then Show or Hide each
/// panel by state.
/// </summary>
public interface IUIManager
{
    void Init();
    void Show();
    void Hide();
}
