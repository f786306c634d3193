/*
 * A contactless EMV card for the tests, held to the phone as an Android.Nfc.Tag. It answers SELECT
 * (the PPSE and its one application), GET PROCESSING OPTIONS (with its PDOL's 16 bytes), READ
 * RECORD (data spread over three records in two files, one padded at its end, and the transaction
 * log) and GET DATA of the log format.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Nfc;

namespace CreditCardManager.Tests
{
    sealed class EmvCard
    {
        const string Ppse = "325041592E5359532E4444463031", Aid = "A0000000031010", Ok = "9000";

        public string Pan = "4111111111111111", Name = "JOHN SMITH", Expiry = "271231", Label = "VISA CREDIT", Iban;
        /// <summary>Without 5A and 5F24: the number and expiry are in track 2 alone.</summary>
        public bool Track2Only;
        /// <summary>The transaction log (null: the card keeps none); its file has room for 10 records.</summary>
        public List<(decimal Amount, DateTime Date)> Log;
        /// <summary>The test's own answer to a command (hex) before the card's: an error status, or a throw for a lost card.</summary>
        public Func<string, string> Intercept = command => null;
        public List<string> Commands { get; } = new List<string>();

        public Tag Tag => new Tag(command =>
        {
            var hex = Convert.ToHexString(command);
            Commands.Add(hex);
            return Convert.FromHexString(Intercept(hex) ?? Answer(hex));
        });

        string Answer(string command)
        {
            if (command == Select(Ppse))
                return T("6F", T("84", Ppse) + T("A5", T("BF0C", T("61", T("4F", Aid) + T("50", Ascii(Label)) + "870101")))) + Ok;
            if (command == Select(Aid))
                return T("6F", T("84", Aid) + T("A5", T("50", Ascii(Label)) + T("9F38", "9F66049F02069F37045F2A02") + (Log == null ? "" : T("BF0C", T("9F4D", "0B0A"))))) + Ok;
            if (command == "80A8000012" + T("83", new string('0', 32)) + "00")
                return T("77", T("82", "1980") + T("94", "08010200" + "10010100")) + Ok;
            if (command == "80CA9F4F00" && Log != null)
                return T("9F4F", "9F27019A039F21039F02065F2A02") + Ok;
            if (!command.StartsWith("00B2"))
                return "6D00";
            int record = Convert.ToInt32(command.Substring(4, 2), 16), file = Convert.ToInt32(command.Substring(6, 2), 16) >> 3;
            var track2 = Pan + "D" + Expiry.Substring(0, 4) + "201" + "0000000";
            var data = (file, record) switch
            {
                (1, 1) => T("57", track2 + (track2.Length % 2 == 1 ? "F" : "")),
                (1, 2) => T("5F20", Ascii(Name)) + (Track2Only ? "" : T("5F24", Expiry)),
                (2, 1) => (Track2Only ? "" : T("5A", Pan + (Pan.Length % 2 == 1 ? "F" : ""))) + (Iban == null ? "" : T("5F53", Ascii(Iban))) + "0000",
                (11, _) when Log != null && record <= Log.Count => null,
                _ => "",
            };
            if (file == 11 && data == null)
                return "40" + Log[record - 1].Date.ToString("yyMMdd") + "120000" + ((long)(Log[record - 1].Amount * 100)).ToString("D12") + "0978" + Ok;
            return data == "" ? "6A83" : T("70", data) + Ok;
        }

        static string Select(string name) => "00A40400" + (name.Length / 2).ToString("X2") + name + "00";

        static string Ascii(string text) => Convert.ToHexString(Encoding.ASCII.GetBytes(text));

        static string T(string tag, string value) => tag + (value.Length / 2 >= 0x80 ? "81" : "") + (value.Length / 2).ToString("X2") + value;
    }
}
