/// <summary>
/// Declares one click event, button_k, and nothing that draws or raises it.
/// </summary>
public class control_help {
	public delegate void OnClickEvent();
	public event OnClickEvent button_k;
}
