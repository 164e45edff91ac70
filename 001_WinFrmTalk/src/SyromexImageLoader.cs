namespace WinFrmTalk
{
    /// <summary>
    /// The video covers of shared cards: loaded as ThubImageLoader loads video frames.
    /// </summary>
    public class SyromexImageLoader : ThubImageLoader
    {
        public static new SyromexImageLoader Instance { get; } = new SyromexImageLoader();

        private SyromexImageLoader()
        {
        }
    }
}
