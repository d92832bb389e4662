using System;
using System.Linq;

namespace SolvoRio.Models.VellaFen
{
    /// <summary>
    /// Static-only instrument model for the HSI. Call updateValues to read the raw values, then
    /// update once per frame so the smoothing advances one step.
    /// </summary>
    public class HSI
    {
        #region variables

        #region Comunes

        /// <summary>
        /// Not read or written by any code in this class.
        /// </summary>
        public static bool updated = false;

        /// <summary>
        /// Each offset below is read into the field paired with it. The field's type sets how many
        /// bytes are read, so keep each offset and its type together.
        /// </summary>
        static int liniaOffset = 0x0c48;
        static byte liniaResult = 0;

        static int gsOffset = 0x0c49;
        static byte gsResult = 0;

        static int ftOffset = 0x0c4b;
        static byte ftResult = 0;

        static int navFlagOffset = 0x0c52;
        /// <summary>
        /// Declared int, so four bytes are read from this offset even though the neighbouring
        /// offsets are read as single bytes.
        /// </summary>
        static int navFlagResult = 0;

        static int apHeadingOffset = 0x07cc;
        static short apHeadingResult = 0;

        static int obsOffset = 0x0c4e;
        static short obsResult = 0;

        static int headingOffset = 0x2b00;
        /// <summary>
        /// Read as a double and used as degrees.
        /// </summary>
        static double headingResult = 0;


        static double posicioLinia = 0;
        static double posicioGs = 0;
        static double indicadorFt = 0;
        static double indicadorNavFlag = 0;
        static double apHeadingAngle = 0;
        static double obsAngle = 0;
        static double headingAngle = 0;

        static double posicioLiniaY = 0;
        static double posicioLiniaX = 0;

        static bool navFlag = true;

        #endregion

        #region Easing


        /// <summary>
        /// Each needle has a target ("Objectiu") set once per update and an actual value ("Actual")
        /// that moves part of the way toward the target on each easing step.
        /// </summary>
        static float posicioObjectiuLiniaX = 0;
        public static float posicioActualLiniaX = 0;
        static float difLiniaX = 0;

        static float posicioObjectiuLiniaY = 0;
        public static float posicioActualLiniaY = 0;
        static float difLiniaY = 0;

        static float posicioObjectiuApHeading = 0;
        public static float posicioActualApHeading = 0;
        static float difApHeading = 0;
        /// <summary>
        /// The _Temp fields keep the eased angle between calls and are wrapped into 0..360 before
        /// they are copied to the public value.
        /// </summary>
        static float posicioActualApHeading_Temp = 0;

        public static float posicioObjectiuGs = 0;
        public static float posicioActualGs = 0;
        static float difGs = 0;

        static float angleObjectiuObs = 0;
        public static float angleActualObs = 0;
        static float difObs = 0;
        static float angleActualObs_Temp = 0;

        static float angleObjectiuHeading = 0;
        public static float angleActualHeading = 0;
        static float difHeading = 0;
        static float angleActualHeading_Temp = 0;


        #endregion

        #region Estats

        public static bool navFlagEstat = true;

        /// <summary>
        /// From/To indicator state. A raw value of 1 maps to amunt and 2 maps to avall.
        /// </summary>
        public enum fromToEstatsHSI
        {
            amunt,
            avall,
        }


        /// <summary>
        /// Keeps its last state when the raw from/to value is 0 or any value other than 1 or 2.
        /// </summary>
        public static fromToEstatsHSI fromToHSI = fromToEstatsHSI.amunt;

        /// <summary>
        /// Variable creada per a fer el bloqueig del programa final i no actualitzar si no es carrega cap avio
        /// </summary>
        public static bool loaded = false;

        #endregion

        #endregion

        #region Metodes


        /// <summary>
        /// Only reads the raw values. Nothing visible on the instrument changes until update is
        /// called.
        /// </summary>
        public static void updateValues()
        {
            PeltaFen.Read(liniaOffset, ref liniaResult);
            PeltaFen.Read(gsOffset, ref gsResult);
            PeltaFen.Read(ftOffset, ref ftResult);
            PeltaFen.Read(navFlagOffset, ref navFlagResult);
            PeltaFen.Read(apHeadingOffset, ref apHeadingResult);
            PeltaFen.Read(obsOffset, ref obsResult);
            PeltaFen.Read(headingOffset, ref headingResult);
        }

        /// <summary>
        /// Sets loaded and advances the needles by one eased step. Repeated calls keep moving them
        /// toward the last values that were read.
        /// </summary>
        public static void update()
        {
            loaded = true;
            updatePositions();
        }


        public static void updatePositions()
        {

            // Compass rotation is the inverse of the heading. For example, a heading of 90 gives
            // 270.
            headingAngle = (360.0f - headingResult); //Quin es el punt del HSI
            // Integer division, so the result is in whole units. For example, 16384 / 182 = 90.
            apHeadingAngle = apHeadingResult / 182; //angle del HSI ;
            apHeadingAngle = headingAngle + apHeadingAngle; //Calcular la posicio del Heading AutoPilot en funcio del punt del compàs

            // Only one wrap is done. This is enough because headingAngle is at most 360 and the
            // offset term is bounded by the short range divided by 182.
            if (apHeadingAngle > 360)
            {

                apHeadingAngle = apHeadingAngle - 360; //el marc ha de ser de 0 a 360 graus, ja que si pasa de 360 no es possible aconseguir-ho

            }
            else if (apHeadingAngle < 0)
            {

                apHeadingAngle = 360 + apHeadingAngle; //El mateix pero si esta per sota de 0
            }

            obsAngle = headingAngle + obsResult; //Calcular l'angle de l'agulla obs en funcio del punt del compas
            // Truncates toward zero, so a negative sum is not folded into range. For example, 400
            // becomes 400 - 360 = 40.
            int voltes = (int)(obsAngle / 360);

            obsAngle = obsAngle - (360 * voltes);
           

            // Bytes from 1 to 0x77 map to a deflection between 0 and +1. Bytes above 0x77 are read
            // as negative. For example, 0xFF gives (255 - 255) / 119 = 0, and 0x88 gives -1.0.
            if ((gsResult <= 0x77) & (gsResult > 0) & (navFlagResult != 0)) //Trobar el punt de la latitud depenen del resultat obtingut de la RAM
            {
                posicioGs = (double)gsResult / (0x77); //0x77 es el numero del que convertirem el resultat de la RAM per a pasarlo a percentatge
            }
            else if ((gsResult > 0x77) & (navFlagResult != 0))
            {
                posicioGs = ((double)gsResult - 255) / (0x77); //0x77 es el numero del que convertirem el resultat de la RAM per a pasarlo a percentatge
            }
            else if (navFlagResult == 0)
            {

                // 2 is outside the normal -1..1 range and marks the glideslope as inactive.
                posicioGs = 2; //no estem en lrange, ja que el navflag that s'activa, el glideslpape no es actiu
            }
            else
            {

                // Reached when gsResult is 0 while the nav flag is set.
                posicioGs = 2; //no estem en lrange, ja que el navflag that s'activa, el glideslpape no es actiu
            }


            indicadorFt = ftResult; //Actualitza la position de la from to de la aguja roja en funcio de si estas "dins" del localitzador o no

            indicadorNavFlag = navFlagResult; //Actualitza a la position del Flag

            posicioLinia = liniaResult; //Actulitza la posicio de la Linea

            // Bytes above 0x7F give a positive deflection, and bytes up to 0x7F give a negative
            // one. For example, 0x80 gives 127 / 127 = 1, and 0x40 gives about -0.50.
            if (posicioLinia > (0x7f)) //Trobar el punt del locator depenen del resultat obtingut de la RAM
            {
                posicioLinia = (255 - posicioLinia) / (0x7f); //0x7f es el numero del que convertirem el resultat de la RAM per a pasarlo a percentatge
            }
            else if (posicioLinia <= (0x7f))
            {
                posicioLinia = -1 * (posicioLinia / (0x7f));
            }

            // Converts degrees to radians. obsAngle is normally between 0 and 360, so c is
            // normally between 0 and 2π.
            double c = obsAngle * (Math.PI / 180); //Convertim l'angle en radians

            // Exact multiples of π/2 are skipped here and handled by the axis cases further down.
            // Exact equality only matches when the angle is a whole multiple of 90 degrees.
            if (c != 0.00 & c != Math.PI / 2 & c != Math.PI & c != Math.PI * 1.5)//Ens asegurem que no estigui en un numero concret, si es aixi, l'indicador sera o bé de forma vertical o bé de forma horitzontal
            {

                if ((c > 0.00) & (c < Math.PI / 2) || (c < -(Math.PI * 1.5)) & (c > -(Math.PI * 2)))
                {
                    posicioLiniaY = posicioLinia * Math.Cos(c);
                    posicioLiniaX = posicioLinia * Math.Sin(c);
                }
                else if ((c > Math.PI / 2) & (c < Math.PI) || (c < -Math.PI) & (c > -(Math.PI * 1.5)))
                {

                    posicioLiniaY = -(posicioLinia * Math.Sin(c - Math.PI / 2));
                    posicioLiniaX = posicioLinia * Math.Cos(c - Math.PI / 2);
                }
                else if ((c > Math.PI) & (c < Math.PI * 1.5) || (c < -Math.PI / 2) & (c > -Math.PI))
                {

                    posicioLiniaY = posicioLinia * Math.Cos(c);
                    posicioLiniaX = posicioLinia * Math.Sin(c);

                }
                else if ((c > Math.PI * 1.5) & (c < Math.PI * 2) || (c < 0.00) & (c > -Math.PI / 2))
                {
                    posicioLiniaY = posicioLinia * Math.Sin(c - Math.PI / 2); 
                    posicioLiniaX = posicioLinia * Math.Cos(c - Math.PI / 2);
                    posicioLiniaY = -posicioLiniaY;

                }

            }

            

            // The axis cases run after the quadrant block and overwrite its result for exact
            // multiples of 90 degrees.
            if (c == 0.00) //0 graus
            {


                posicioLiniaX = 0;
                posicioLiniaY = posicioLinia;

            }
            if (c == Math.PI || (c == -Math.PI)) //180 graus
            {
                posicioLiniaX = 0;
                posicioLiniaY = posicioLinia;
                posicioLiniaY = -posicioLiniaY;
            }

            if (c == Math.PI / 2 || (c == -(Math.PI * 1.5))) //90 graus
            {
                posicioLiniaX = posicioLinia;
                posicioLiniaY = 0;

            }
            if (c == Math.PI * 1.5 || (c == -Math.PI / 2)) //270 graus
            {
                posicioLiniaX = posicioLinia;
                posicioLiniaY = 0;
                posicioLiniaX = -posicioLiniaX;

            }

            // A value of 0 leaves the from/to state unchanged.
            if (indicadorFt != 0)
            {
                if (indicadorFt == 1)
                {
                    fromToHSI = fromToEstatsHSI.amunt;
                }
                else if ((indicadorFt == 2))
                {
                    fromToHSI = fromToEstatsHSI.avall;
                }

            }

            if (indicadorNavFlag == 0)
            {
                navFlag = true;

            }
            if (indicadorNavFlag != 0)
            {
                navFlag = false;
            }

            // X and Y are swapped on purpose, and X is negated, to match the orientation of the
            // display.
            posicioObjectiuLiniaX = (float)posicioLiniaY;

            posicioObjectiuLiniaY = (float)-posicioLiniaX;
            posicioObjectiuApHeading = (float)apHeadingAngle;
            angleObjectiuHeading = (float)headingAngle;
            angleObjectiuObs = (float)obsAngle;
            posicioObjectiuGs = (float)posicioGs;

            navFlagEstat = navFlag;

            easing();


        }

        /// <summary>
        /// Line deviation and heading move 1/8 of the remaining gap per call, and the AP heading
        /// bug and OBS move 1/2. For example, with a gap of 80, the line deviation moves 10 on the
        /// first call.
        /// </summary>
        static void easing()
        {
            difLiniaX = posicioObjectiuLiniaX - posicioActualLiniaX;
            posicioActualLiniaX += difLiniaX / 8;

            difLiniaY = posicioObjectiuLiniaY - posicioActualLiniaY;
            posicioActualLiniaY += difLiniaY / 8;

            difGs = posicioObjectiuGs - posicioActualGs;
            posicioActualGs += difGs / 8;




            // When the needle is in the 320..360 band and the target is in the 0..20 band, it
            // crosses north going forward instead of turning back through 180 degrees. For
            // example, from 350 to 10 the step uses 20, not -340.
            if ((posicioActualApHeading > 320.0f) & (posicioActualApHeading <= 360.0f) & (posicioObjectiuApHeading >= 0.0f & posicioObjectiuApHeading < 20.0f))
            {

                difApHeading = 360.0f - posicioActualApHeading + posicioObjectiuApHeading;

            }
            else if ((posicioActualApHeading < 80.0f) & (posicioActualApHeading >= 0.0f) & (posicioObjectiuApHeading <= 360.0f & posicioObjectiuApHeading > 320.0f))
            {

                difApHeading = 0 - posicioActualApHeading - (360.0f - posicioObjectiuApHeading);

            }
            else
            {

                difApHeading = posicioObjectiuApHeading - posicioActualApHeading;
            }

            // The step is added to the _Temp value, not to the public value. The two only match
            // because the _Temp value is copied back after the wrap.
            posicioActualApHeading_Temp += difApHeading / 2;


            if (posicioActualApHeading_Temp > 360)
            {
                posicioActualApHeading_Temp -= 360.0f;
            }
            else if (posicioActualApHeading_Temp < 0)
            {
                posicioActualApHeading_Temp = 360 + posicioActualApHeading_Temp;
            }
            posicioActualApHeading = posicioActualApHeading_Temp;



            if ((angleActualObs > 320.0f) & (angleActualObs <= 360.0f) & (angleObjectiuObs >= 0.0f & angleObjectiuObs < 20.0f))
            {

                difObs = 360.0f - angleActualObs + angleObjectiuObs;
            }
            else if ((angleActualObs <80.0f) & (angleActualObs >= 0.0f) & (angleObjectiuObs <= 360.0f & angleObjectiuObs > 320.0f))
            {

                difObs = 0.0f - angleActualObs - (360 - angleObjectiuObs);
            }
            else
            {

                difObs = angleObjectiuObs - angleActualObs;

            }
            angleActualObs_Temp += difObs / 2;


            if (angleActualObs_Temp > 360)
            {
                angleActualObs_Temp = angleActualObs_Temp - 360;
            }
            else if (angleActualObs_Temp < 0)
            {
                angleActualObs_Temp = 360 + angleActualObs_Temp;
            }
            angleActualObs = angleActualObs_Temp;



            if ((angleActualHeading > 320.0f) & (angleActualHeading <= 360.0f) & (angleObjectiuHeading >= 0.0f & angleObjectiuHeading < 20.0f))
            { 

                difHeading = 360.0f - angleActualHeading + angleObjectiuHeading;

            }
            else if ((angleActualHeading < 80.0f) & (angleActualHeading >= 0.0f) & (angleObjectiuHeading <= 360.0f & angleObjectiuHeading > 320.0f))
            { 

                difHeading = 0.0f - angleActualHeading - (360 - angleObjectiuHeading);

            }
            else
            {

                difHeading = angleObjectiuHeading - angleActualHeading;
            }

            angleActualHeading_Temp += difHeading / 8;


            if (angleActualHeading_Temp > 360)
            {
                angleActualHeading_Temp -= 360;
            }
            else if (angleActualHeading_Temp < 0)
            {
                angleActualHeading_Temp = 360 + angleActualHeading_Temp; 
            }
            angleActualHeading = angleActualHeading_Temp;
        }
        
        /// <summary>
        /// Debug string of the raw line, glideslope and from/to values together with the eased OBS
        /// and heading angles.
        /// </summary>
        public string test()
        {
            string devolver = "HSI: " + posicioLinia.ToString() + " - " + posicioGs.ToString() + angleActualObs.ToString() + " - " + indicadorFt.ToString() + angleActualHeading.ToString() + Environment.NewLine;
            return devolver;

        }




        #endregion
    }
}
