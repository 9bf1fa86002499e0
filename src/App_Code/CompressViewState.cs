using System;
using System.IO;
using System.IO.Compression;
using System.Web.UI;

/// <summary>
/// The pages' base class: keeps the view state serialised, gzip-compressed and Base64-encoded in
/// the hidden field __VSTATE, and reads it back from there on postback.
/// </summary>
public class CompressViewState : Page
{
    protected override void SavePageStateToPersistenceMedium(object state)
    {
        if (state == null)
        {
            return;
        }
        MemoryStream ms = new MemoryStream();
        using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress))
        {
            new ObjectStateFormatter().Serialize(zip, state);
        }
        ClientScript.RegisterHiddenField("__VSTATE", Convert.ToBase64String(ms.ToArray()));
    }

    protected override object LoadPageStateFromPersistenceMedium()
    {
        string vstate = Request.Form["__VSTATE"];
        if (string.IsNullOrEmpty(vstate))
        {
            return null;
        }
        using (GZipStream zip = new GZipStream(new MemoryStream(Convert.FromBase64String(vstate)), CompressionMode.Decompress))
        {
            return new ObjectStateFormatter().Deserialize(zip);
        }
    }
}
