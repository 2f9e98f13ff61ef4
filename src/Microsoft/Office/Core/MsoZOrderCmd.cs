/*
 * Embeds Office's z-order command enumeration as a type-equivalent local copy, with members valued
 * 0 to 5 in order.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoZOrderCmd")]
    public enum MsoZOrderCmd
    {
        msoBringToFront,
        msoSendToBack,
        msoBringForward,
        msoSendBackward,
        msoBringInFrontOfText,
        msoSendBehindText
    }
}
