namespace WinFrmTalk.Model
{
    /// <summary>
    /// A message made to be handed on as a bubble: the message menu keeps the meeting share that
    /// ChatMessageManager.SendMeetShareBubble builds as one and forwards it with
    /// MsgUtils.FowardMsgToFd. It stands for its MessageObject both ways.
    /// </summary>
    public class ChatBaseControl
    {
        private readonly MessageObject message;

        private ChatBaseControl(MessageObject message)
        {
            this.message = message;
        }

        public static implicit operator ChatBaseControl(MessageObject message)
        {
            return message == null ? null : new ChatBaseControl(message);
        }

        public static implicit operator MessageObject(ChatBaseControl chat)
        {
            return chat?.message;
        }
    }
}
