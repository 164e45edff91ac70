using System.IO;
using System.Linq;
using MediaLibrary;
using WinFrmTalk.Media;
using WinFrmTalk.Model;

namespace WinFrmTalk
{
    public partial class ShowMsgPanel
    {
        /// <summary>
        /// The toolbar's 录音 (when there is a microphone): FrmRecordVoice records the chosen
        /// microphone (the one picked for recording, else the first); the clip is sent to this chat
        /// as a voice message of its length.
        /// </summary>
        private void OnRecordVoice()
        {
            if (ChooseTarget == null)
            {
                return;
            }
            FrmRecordVoice recorder = Applicate.GetWindow<FrmRecordVoice>();
            if (recorder != null)
            {
                recorder.Activate();
                return;
            }
            if (Applicate.IsOpenRecordView())
            {
                return;
            }
            Friend chat = ChooseTarget;
            var microphones = MediaHelper.GetInputAudio();
            string microphone = microphones.Any(m => m.Name == MediaHelper.audio_name) ? MediaHelper.audio_name : microphones[0].Name;
            recorder = new FrmRecordVoice(microphone);
            recorder.VoiceRecorded = (path, seconds) =>
            {
                MessageObject msg = ChatMessageManager.GetMessageObject(chat);
                msg.type = kWCMessageType.Voice;
                msg.fileName = path;
                msg.fileSize = new FileInfo(path).Length;
                msg.timeLen = seconds;
                msg.content = "";
                msg.isSend = 0;
                Upload(msg, path, chat);
            };
            recorder.Show();
        }
    }
}
