// Stands in for the Android part of the NuGet package Poz1.NFCForms (namespace Poz1.NFCForms.Droid):
// the NfcForms service that the activity registers and hands new intents to. The host has no NFC
// reader, so no tag is ever read and NewTag is never raised. The shared part is in
// ../Poz1.NFCForms.cs.
using System;
using Android.Content;
using Poz1.NFCForms.Abstract;

namespace Poz1.NFCForms.Droid
{
    public class NfcForms : INfcForms
    {
        public event EventHandler<NfcFormsTag> NewTag;

        public void OnNewIntent(object sender, Intent intent)
        {
        }
    }
}
