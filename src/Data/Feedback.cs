/*
 * Holds the feedback email recipient and subject in PlayerPrefs, defaulting to empty strings.
 */
using System;
using UnityEngine;

namespace Data
{
    public struct Feedback
    {
        public static string RecipientEmail
        {
            get
            {
                return PlayerPrefs.GetString("feedback_recipient_email", String.Empty);
            }
            // This does not call PlayerPrefs.Save, so the value is written by a later Save
            // elsewhere.
            set
            {
                PlayerPrefs.SetString("feedback_recipient_email", value);
            }
        }

        public static string Subject
        {
            get { return PlayerPrefs.GetString("feedback_subject", String.Empty); }
            set { PlayerPrefs.SetString("feedback_subject", value); }
        }
    }
}
