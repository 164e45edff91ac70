namespace WinFrmTalk
{
    /// <summary>
    /// Handler that receives one string.
    /// </summary>
    public delegate void DelegateString(string str);
}
