/// <summary>
/// The download progress view that ProgressCtrl implements.
/// </summary>
public interface IProgressCtrl
{
}
