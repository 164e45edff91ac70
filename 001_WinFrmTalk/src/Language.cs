namespace WinFrmTalk
{
    /// <summary>
    /// The language the user reads (Applicate.Language) as the translate service names it, and the
    /// keys of texts that LanguageXmlUtils looks up.
    /// </summary>
    public static class Language
    {
        public const string btn_ok = "btn_ok";
        public const string btn_cancel = "btn_cancel";
        public const string schedule_meeting = "schedule_meeting";
        public const string the_meeting_cannot_empty = "the_meeting_cannot_empty";
        public const string the_number_of_words_of_the_conference_theme_exceeds_the_limit = "the_number_of_words_of_the_conference_theme_exceeds_the_limit";
        public const string the_number_of_words_in_meeting_notes_exceeds_the_limit = "the_number_of_words_in_meeting_notes_exceeds_the_limit";
        public const string please_wait = "please_wait";
        public const string please_end_the_current_meeting = "please_end_the_current_meeting";
        public const string modification_succeeded = "modification_succeeded";
        public const string created_successfully = "created_successfully";

        /// <summary>
        /// "zh", "en", ...: the language part of Applicate.Language; Chinese of Hong Kong and Macao
        /// is "yue" (Cantonese), of Taiwan "cht" (traditional).
        /// </summary>
        public static string GetNowLanguage()
        {
            string language = (Applicate.Language ?? "").ToLowerInvariant();
            if (language == "zh-hk" || language == "zh-mo")
            {
                return "yue";
            }
            if (language == "zh-tw")
            {
                return "cht";
            }
            return Applicate.LANGUAGE_TAG;
        }
    }
}
