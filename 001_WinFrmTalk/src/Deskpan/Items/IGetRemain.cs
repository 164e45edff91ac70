namespace WinFrmTalk.Deskpan.Items
{
    /// <summary>
    /// The drive's capacity and file list as the transfer, recycle and search pages reach them
    /// (DeskpanMainLayout implements it).
    /// </summary>
    public interface IGetRemain
    {
        /// <summary>True when size bytes still fit in the drive.</summary>
        bool VerifyCapacity(long size);

        /// <summary>Asks the server for the capacity again and shows it.</summary>
        void UpdateCapacity();

        /// <summary>Loads the current folder's files again.</summary>
        void UpdateFileList();
    }
}
