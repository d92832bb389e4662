/*
 * Reads a raw altitude and a raw pressure setting through PeltaFen.Read. It scales the altitude
 * into three needle targets of different gearing and turns the pressure into card targets for hPa
 * and inHg. updateValues must run before update, which sets loaded, computes the targets and eases
 * all five angles one step. All state is static, so the unit choice and every angle are shared by
 * all instances.
 */
using SolvoRio;

namespace SolvoRio.Models.VellaFen
{
    /// <summary>
    /// Eases three altitude needles and the pressure-setting card. The card angle depends on the
    /// unit selected.
    /// </summary>
    public class Altimeter
    {

        public enum Unitats
        {
            hpa,
            inHG
        }

        public static bool updated = false;

        const int altimeterOffset = 0x3324;
        public static int altimeterResult = 0;
        public static int altimeterToken = 0;

        const int altimeterQnhOffset = 0x0330;
        static short altimeterQnhResult = 0;

        static float angleObjectiuAgulla1 = 0;
        static float angleObjectiuAgulla2 = 0;
        static float angleObjectiuAgulla3 = 0;
        static float angleObjectiuQnh = 0;
        static float angleObjectiuQnhHpa = 0;

        public static float angleActualAgulla1 = 0;
        public static float angleActualAgulla2 = 0;
        public static float angleActualAgulla3 = 0;
        public static float angleActualQnh = 0;
        public static float angleActualQnhHpa = 0;

        static float difAgulla1 = 0;
        static float difAgulla2 = 0;
        static float difAgulla3 = 0;
        static float difQnh = 0;

        public static bool loaded = false;

        /// <summary>
        /// updatePositions reads this on every call, so a change takes effect at the next update.
        /// </summary>
        public static Unitats unitatActual = Unitats.inHG;

        /// <summary>
        /// The field is static, so this changes the unit for every instance.
        /// </summary>
        public void setUnitats(Unitats u)
        {
            Altimeter.unitatActual = u;
        }

        public static void updateValues()
        {

            PeltaFen.Read(Altimeter.altimeterOffset, ref Altimeter.altimeterResult);

            PeltaFen.Read(Altimeter.altimeterQnhOffset, ref Altimeter.altimeterQnhResult);
        }

        public static void update()
        {
            Altimeter.loaded = true;

            Altimeter.updatePositions();
        }

        public static void updatePositions()
        {

            // Altimetre 1000 peus 3.6 graus
            Altimeter.angleObjectiuAgulla1 = (Altimeter.altimeterResult / 277.77777f);

            // Altimetre 1000 peus 36 graus
            Altimeter.angleObjectiuAgulla2 = (Altimeter.altimeterResult / 27.777779f);

            // Altimetre 1000 peus 360 graus
            Altimeter.angleObjectiuAgulla3 = (Altimeter.altimeterResult / 2.7777777f);

            // presion qnh en hPa
            Altimeter.angleObjectiuQnh = (float)Altimeter.altimeterQnhResult / 16;

            // At 1013 this gives 360 - 63*2 = 234.
            Altimeter.angleObjectiuQnhHpa = 360 - ((Altimeter.angleObjectiuQnh - 950) * 2);
            // Raw pressure is divided by 16 to get hPa, so raw 16208 gives 1013. Above about
            // 1069.9 hPa the angle would fall below 120.25, so it stops there. Below 950 it goes
            // past 360 with no upper limit.
            if(Altimeter.angleObjectiuQnhHpa < 120.25f)
            {
                Altimeter.angleObjectiuQnhHpa = 120.25f;
            }

            // The hPa card target is set above the switch, so it moves in both modes. The switch
            // decides only what angleObjectiuQnh ends up holding.
            switch (Altimeter.unitatActual)
            {
                case Unitats.hpa:
                    // Gives the same value as the lines above. In hPa mode angleObjectiuQnh is
                    // left as the pressure in hPa, not an angle.
                    Altimeter.angleObjectiuQnhHpa = System.Math.Max(360 - ((Altimeter.angleObjectiuQnh - 950) * 2), 120.25f);

                    break;

                case Unitats.inHG:
                    // At 1013, this gives about 29.91, then about 178.6 degrees. The result is
                    // clamped to 19..367.
                    Altimeter.angleObjectiuQnh *= 0.029529989f;
                    // Each 0.01 inHg is one degree, and higher pressure gives a smaller angle.
                    Altimeter.angleObjectiuQnh = 360 - ((Altimeter.angleObjectiuQnh - 28.1f) * 100);
                    
                    if (Altimeter.angleObjectiuQnh > 367)
                    {
                        Altimeter.angleObjectiuQnh = 367;
                    }
                    else if (Altimeter.angleObjectiuQnh < 19)
                    {
                        Altimeter.angleObjectiuQnh = 19;
                    }
                    break;

                // Reached only by a value outside the two named members, such as one made by a
                // cast. The inHg card target then goes to 0.
                default:
                    Altimeter.angleObjectiuQnh = 0;
                    break;
            }

            Altimeter.easing();
        }

        /// <summary>
        /// The altitude needles close half their gap per call and the pressure cards close a
        /// quarter. difQnh is recomputed before each use, so sharing it is harmless.
        /// </summary>
        static void easing()
        {
            // The altitude angles never wrap: 2500 gives the fastest needle a target of 900. A
            // large altitude change makes that needle sweep every turn in between, 450 then 675
            // from 0. Negative altitudes give negative angles.
            Altimeter.difAgulla1 = Altimeter.angleObjectiuAgulla1 - Altimeter.angleActualAgulla1;
            Altimeter.angleActualAgulla1 += (Altimeter.difAgulla1 / 2);

            Altimeter.difAgulla2 = Altimeter.angleObjectiuAgulla2 - Altimeter.angleActualAgulla2;
            Altimeter.angleActualAgulla2 += (Altimeter.difAgulla2 / 2);

            Altimeter.difAgulla3 = Altimeter.angleObjectiuAgulla3 - Altimeter.angleActualAgulla3;
            Altimeter.angleActualAgulla3 += (Altimeter.difAgulla3 / 2);

            Altimeter.difQnh = Altimeter.angleObjectiuQnh - Altimeter.angleActualQnh;
            Altimeter.angleActualQnh += (Altimeter.difQnh / 4);

            Altimeter.difQnh = Altimeter.angleObjectiuQnhHpa - Altimeter.angleActualQnhHpa;
            Altimeter.angleActualQnhHpa += (Altimeter.difQnh / 4);
        }

        public string test()
        {
            return "Altimeter test";
        }
    }
}
