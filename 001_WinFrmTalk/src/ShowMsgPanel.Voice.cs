using System.Linq;
using MediaLibrary;
using WinFrmTalk.Media;
using WinFrmTalk.Model;

namespace WinFrmTalk
{
    public partial class ShowMsgPanel
    {
        /// <summary>
        /// The toolbar's 录音: FrmRecordVoice records the chosen microphone (the one picked for
        /// recording, else the first); the clip is sent to this chat as a voice message of its length.
        /// </summary>
        private void OnRecordVoice()
        {
            if (ChooseTarget == null)
            {
                return;
            }
            var microphones = MediaHelper.GetInputAudio();
            if (microphones.Count == 0)
            {
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("no_recording_device_found", "未发现录音设备"));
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
            string microphone = microphones.Any(m => m.Name == MediaHelper.audio_name) ? MediaHelper.audio_name : microphones[0].Name;
            recorder = new FrmRecordVoice(microphone);
            recorder.VoiceRecorded = (path, seconds) =>
            {
                MessageObject msg = ChatMessageManager.GetMessageObject(chat);
                msg.type = kWCMessageType.Voice;
                msg.fileName = path;
                msg.fileSize = new System.IO.FileInfo(path).Length;
                msg.timeLen = seconds;
                msg.content = "";
                msg.isSend = 0;
                Upload(msg, path, chat);
            };
            recorder.Show();
        }
    }
}
