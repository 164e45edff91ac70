using System.Collections.Generic;

namespace WinFrmTalk
{
    /// <summary>
    /// What the chat input box (ChatxTextBox.SendEvent) hands to its chat: on Enter each picture or
    /// file it holds (a local path), then the text with the mentioned members (userId -> name);
    /// "@" typed asks for the member list.
    /// </summary>
    public interface IChatSendEvent
    {
        void OnSendFile(string filePath);

        void OnSendText(string text, Dictionary<string, string> atMembers);

        void OnInputAt();
    }
}
