/*
 * Holds shared licensing values: a readable message for each license check outcome, a DSA public
 * key in XML form, and the license file name. The message method needs an instance of the class,
 * while the key and the file name are static fields that can be read without one.
 */
namespace PrinterPeer
{
    public class GlobalItems
    {
        public GlobalItems()
        {
        }



        /// <summary>
        /// Maps each listed reason to a fixed message. Any other value, such as an integer cast to
        /// the enum, falls to the default and returns "N/A".
        /// </summary>
        internal string GetReasonDescription(LicenseCare.LicenseReason Reason)
        {
            switch (Reason)
            {
                case LicenseCare.LicenseReason.OK:
                    return "OK";
                case LicenseCare.LicenseReason.Missing:
                    return "No license available.";
                case LicenseCare.LicenseReason.Invalid:
                    return "License is invalid.";
                case LicenseCare.LicenseReason.InvalidForThisMachine:
                    return "License is invalid for this machine.";
                case LicenseCare.LicenseReason.Expired:
                    return "License has expired.";
                case LicenseCare.LicenseReason.Clock:
                    return "The system clock has been set in the past.";
                default:
                    return "N/A";
            }
        }

        /// <summary>
        /// DSA key in .NET's XML key format. It carries the public Y value and no private X
        /// element, so it can check signatures but not create them.
        /// </summary>
        internal static string DSAParameters = @"<DSAKeyValue><P>vdyWUMD0mqMaIiIfljzgO6E6px7eFaHq6CbnrQxU0tesQU31XuKB7YiuC2j35POP5n3sm4KKoQ4UG0HIObcXH4xzaAg6rkyTB+SIAUnZ3tYkdRRWOFo8jDG9VtMuUNboCV1+2VvSfjT4P0P4l/8AVa3kWI+HqXBoj51op8pk1a0=</P><Q>6CbVEnkVsDCu+yorlgN7/GL4Of8=</Q><G>jKFpwCcfl8MoYAX762gz/yCVE+AydnVVXcdj3PXvg8nu4jgQn6W1u2EbjXJw+YfLK/h8hxbLfnM2Zw9xrDOWUNAdwh8x8/qn4YkZakZLPCo5W/jggCA/4B2eej1/F6i54f21uWPgCllR6k2wXr4j3EpwI4EJeP4noZ9nFJOEAyY=</G><Y>BwsSPBWm5+ZpHoUEVRuFrsJ8A9VpdLRzLCNdvtoJjyn/VoyaXdP9OoqQu4g1MkxUzHCFL/K2QfshyNAFwPK/EzQ/oAPlIpn1Pf9mT4mXAHLf3e+cW9tUtEkgirK5hnNxANrOKeER8Wucy/gne46U17dUR5JJueCNNiBtqGKJUtc=</Y><J>0V2aqbew2jJK/BN4RBFavlkgbJa800bEWm6sZnvdiLQHDr8APW3gzup/cBhT0ghQaihaVOhDC4g1EtAVzEJkNAA0jK3LSS4898Xi4m0RgHE+yvK/pPoib7dDTQ+5aVTYc7MLIYYwf89eYjJU</J><Seed>YqsOJ/yf99hBfrGN0zdGG7wURy8=</Seed><PgenCounter>jw==</PgenCounter></DSAKeyValue>";

        /// <summary>
        /// Bare file name with no directory part, so a path built from it alone would resolve
        /// against the current working directory.
        /// </summary>
        internal static string LicenseFile = "PrinterPeer.license";

    }
}
