namespace WinFrmTalk.Model
{
    /// <summary>
    /// One question of a company's visitor menu (Visitors_menu objectId is the JSON list); clicking
    /// it in the bubble asks it ("on_send_company_meun").
    /// </summary>
    public class CompanyMenu
    {
        public string question { get; set; }
    }
}
