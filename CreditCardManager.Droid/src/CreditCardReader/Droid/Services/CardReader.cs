/*
 * Reads a contactless payment card over IsoDep the EMV way and hands what it read to the callback
 * that BeginScan registered.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Nfc;
using Android.Nfc.Tech;
using Android.OS;
using Android.Widget;
using CreditCardReader.Interfaces;

namespace CreditCardReader.Droid.Services
{
    public class CardReader : ICardReader
    {
        private WeakReference<ICreditCardCallback> accountCallback;

        public void BeginScan(WeakReference<ICreditCardCallback> accountCallback)
        {
            this.accountCallback = accountCallback;
        }

        public void EndScan()
        {
            accountCallback = null;
        }

        public void OnTagDiscovered(object tag)
        {
            var isoDep = IsoDep.Get(tag as Tag);
            if (isoDep == null)
            {
                return;
            }

            var data = new Dictionary<int, byte[]>();
            var records = new List<TransactionLogRecord>();
            try
            {
                isoDep.Connect();
                Parse(Send(isoDep, Select(Encoding.ASCII.GetBytes("2PAY.SYS.DDF01"))), data);
                Parse(Send(isoDep, Select(data[0x4F])), data);

                // The PDOL asks for terminal data by tag and length; zeros of those lengths stand in for it.
                int pdolLength = data.ContainsKey(0x9F38) ? ParseDol(data[0x9F38]).Sum(t => t.GetLength()) : 0;
                var gpo = new byte[] { 0x80, 0xA8, 0x00, 0x00, (byte)(pdolLength + 2), 0x83, (byte)pdolLength }
                    .Concat(new byte[pdolLength + 1]).ToArray();
                Parse(Send(isoDep, gpo), data);

                // AFL: four bytes a file, SFI in the upper five bits, then its first and last record.
                var afl = data.ContainsKey(0x94) ? data[0x94] : data[0x80].Skip(2).ToArray();
                for (int i = 0; i + 3 < afl.Length; i += 4)
                {
                    for (int record = afl[i + 1]; record <= afl[i + 2]; record++)
                    {
                        Parse(Send(isoDep, ReadRecord(record, afl[i] >> 3)), data);
                    }
                }

                // Log Entry (from the application's FCI): the SFI of the log file and the number of its records.
                if (data.TryGetValue(0x9F4D, out var logEntry))
                {
                    var format = ParseDol(Parse(Send(isoDep, new byte[] { 0x80, 0xCA, 0x9F, 0x4F, 0x00 }), data)[0x9F4F]);
                    for (int record = 1; record <= logEntry[1]; record++)
                    {
                        // The log holds at most that many records; a slot not yet written ends it.
                        var values = Send(isoDep, ReadRecord(record, logEntry[0]), true);
                        if (values == null)
                        {
                            break;
                        }

                        var logRecord = new TransactionLogRecord();
                        int offset = 0;
                        foreach (var item in format)
                        {
                            var value = Hex(values.Skip(offset).Take(item.GetLength()));
                            offset += item.GetLength();
                            if (item.GetTag() == 0x9F02)
                            {
                                logRecord.Amount = long.Parse(value) / 100.0;
                            }
                            else if (item.GetTag() == 0x9A && DateTime.TryParseExact(value, "yyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                            {
                                logRecord.Date = date;
                            }
                        }

                        records.Add(logRecord);
                    }
                }
            }
            catch (Java.IO.IOException)
            {
                return;
            }
            finally
            {
                isoDep.Close();
            }

            // Track 2: PAN, separator D, expiry YYMM, service code and discretionary data.
            var track2 = data.ContainsKey(0x57) ? Hex(data[0x57]).Split('D') : null;
            var pan = data.ContainsKey(0x5A) ? Hex(data[0x5A]).TrimEnd('F') : track2?[0];
            var expiry = data.ContainsKey(0x5F24) ? Hex(data[0x5F24]) : track2?[1];
            if (expiry != null)
            {
                expiry = expiry.Substring(2, 2) + "/" + expiry.Substring(0, 2);
            }

            if (accountCallback != null && accountCallback.TryGetTarget(out var callback))
            {
                callback.OnAccountRecieved(pan, Text(data, 0x5F20), expiry, Text(data, 0x5F53), Text(data, 0x50), records);
            }
        }

        private static byte[] Select(byte[] name)
        {
            return new byte[] { 0x00, 0xA4, 0x04, 0x00, (byte)name.Length }.Concat(name).Concat(new byte[1]).ToArray();
        }

        private static byte[] ReadRecord(int record, int sfi)
        {
            return new byte[] { 0x00, 0xB2, (byte)record, (byte)((sfi << 3) | 4), 0x00 };
        }

        /// <summary>
        /// Sends a command and gives its answer without the status word. Any status but 90 00 ends
        /// the read as a lost card does, or gives null when the answer is optional.
        /// </summary>
        private static byte[] Send(IsoDep isoDep, byte[] command, bool optional = false)
        {
            var answer = isoDep.Transceive(command);
            int length = answer.Length - 2;
            if (length < 0 || answer[length] != 0x90 || answer[length + 1] != 0x00)
            {
                if (optional)
                {
                    return null;
                }

                throw new Java.IO.IOException("The card answered with an error.");
            }

            return answer.Take(length).ToArray();
        }

        /// <summary>
        /// Adds every primitive object of the TLV data to the map by its tag, the first of a tag
        /// kept; constructed objects (bit 6 of the first tag byte) are walked into. Padding bytes
        /// (00 or FF) after the last object end the data.
        /// </summary>
        private static Dictionary<int, byte[]> Parse(byte[] tlv, Dictionary<int, byte[]> data)
        {
            var input = new MemoryStream(tlv);
            var stream = new TLInputStream(input);
            while (tlv.Skip((int)input.Position).Any(b => b != 0x00 && b != 0xFF))
            {
                int tag = stream.ReadTag();
                int length = stream.ReadLength();
                int first = tag;
                while (first > 0xFF)
                {
                    first >>= 8;
                }

                if ((first & 0x20) == 0 || length == 0)
                {
                    data.TryAdd(tag, stream.ReadValue());
                }
            }

            return data;
        }

        /// <summary>
        /// A data object list: tags and lengths without values.
        /// </summary>
        private static List<TagAndLength> ParseDol(byte[] dol)
        {
            var list = new List<TagAndLength>();
            var stream = new MemoryStream(dol);
            while (stream.Position < stream.Length)
            {
                var entry = new TLInputStream(stream);
                list.Add(new TagAndLength(entry.ReadTag(), entry.ReadLength()));
            }

            return list;
        }

        private static string Hex(IEnumerable<byte> bytes)
        {
            return BitConverter.ToString(bytes.ToArray()).Replace("-", "");
        }

        private static string Text(Dictionary<int, byte[]> data, int tag)
        {
            return data.ContainsKey(tag) ? Encoding.ASCII.GetString(data[tag]).Trim() : null;
        }

        public void DisplayExpAlert(string text)
        {
            Toast.MakeText(Application.Context, text, ToastLength.Long).Show();
        }

        public void Copy(string content)
        {
            var clipboard = (ClipboardManager)Application.Context.GetSystemService(Context.ClipboardService);
            clipboard.PrimaryClip = ClipData.NewPlainText("Card", content);
        }

        public void Vibrate()
        {
            var vibrator = (Vibrator)Application.Context.GetSystemService(Context.VibratorService);
            vibrator.Vibrate(200);
        }
    }
}
