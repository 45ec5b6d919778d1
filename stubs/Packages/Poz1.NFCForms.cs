// Stands in for the NuGet package Poz1.NFCForms, its shared part (namespace Poz1.NFCForms.Abstract):
// the INfcForms service and its NewTag event. The Android service (Poz1.NFCForms.Droid.NfcForms)
// is in Android/Poz1.NFCForms.cs.
using System;

namespace Poz1.NFCForms.Abstract
{
    public class NfcFormsTag
    {
        public byte[] Id { get; set; }
    }

    public interface INfcForms
    {
        event EventHandler<NfcFormsTag> NewTag;
    }
}
