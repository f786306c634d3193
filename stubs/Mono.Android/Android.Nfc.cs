/*
 * Stand-in for Android.Nfc: a Tag stands for a contactless card held to the phone. Whoever creates
 * it (the host, playing the card) supplies the card's answer to each command; IsoDep carries the
 * commands to it. No card data lives here.
 */
using System;

namespace Android.Nfc
{
    public class TagLostException : Java.IO.IOException
    {
        public TagLostException() : base("Tag was lost.") { }
    }

    public sealed class Tag : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly Func<byte[], byte[]> card;

        /// <param name="card">Answers one command APDU with its response; throws TagLostException when the card is taken away.</param>
        public Tag(Func<byte[], byte[]> card) { this.card = card; }

        public string[] GetTechList() => new[] { "android.nfc.tech.IsoDep" };

        internal byte[] Exchange(byte[] command) => card(command);
    }
}

namespace Android.Nfc.Tech
{
    public sealed class IsoDep : Java.Lang.Object
    {
        readonly Tag tag;

        IsoDep(Tag tag) { this.tag = tag; }

        public static IsoDep Get(Tag tag) => tag == null ? null : new IsoDep(tag);

        public Tag Tag => tag;
        public bool IsConnected { get; private set; }
        public int Timeout { get; set; } = 300;

        public void Connect() => IsConnected = true;

        public void Close() => IsConnected = false;

        public byte[] Transceive(byte[] data)
        {
            if (!IsConnected)
                throw new InvalidOperationException("Call connect() first!");
            try
            {
                return tag.Exchange(data);
            }
            catch (Java.IO.IOException)
            {
                IsConnected = false;
                throw;
            }
        }
    }
}
