/*
 * Holds a licence plate string and a flag recording whether it came from an AD card attribute; the
 * flag defaults to false.
 */
namespace AL_MergeHandling.DAOs
{
    public class LicencePlateInfo
    {
        public string LicencePlate { get; set; }
        public bool FromADCardAttribute { get; set; }

        public LicencePlateInfo(string licencePlate)
        {
            LicencePlate = licencePlate;
        }

        public LicencePlateInfo(string licencePlate, bool fromADCardAttribute) : this(licencePlate)
        {
            FromADCardAttribute = fromADCardAttribute;
        }
    }
}
