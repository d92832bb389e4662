using System;
using System.Linq;
using static SolvoRio.Models.General.Cockpit;
using SolvoRio.Models.VellaFen;

namespace SolvoRio.Models.VellaFen
{
    /// <summary>
    /// Manifold and fuel pressure needles. The conversion used depends on the cockpit type.
    /// </summary>
    public class ManFuelPress
    {
        #region variables


        #region Comunes

        public static bool updated = false;

        /// <summary>
        /// Read as a double.
        /// </summary>
        static int manifoldPressOffset = 0x37E8; //Offset del man press, en BAR, 0 = 10, > 35 = 30
        static double manifoldPressResult = 0; //resultat de l'offset del man press

        static int fuelPressOffset = 0x08F8; //Offset del fuel press, 
        static int fuelPressResult = 0; //resultat de l'offset del fuel press

        static int fuelPressOffset2 = 0x0990; //Offset del fuel press backup, 
        static int fuelPressResult2 = 0; //resultat de l'offset del fuel press backup

        static double manifoldPressAgulla = 0;
        static double fuelPressAgulla = 0;
        static double fuelPressAgulla2 = 0;

        #endregion

        #region Easing

        static float angleObjectiuManifoldPress = 0;
        public static float angleActualManifoldPress = 0;
        static float difManifoldPress = 0;

        static float angleObjectiuFuelPress = 0;
        public static float angleActualFuelPress = 0;
        static float difFuelPress = 0;

        static float angleObjectiuFuelPress2 = 0;
        public static float angleActualFuelPress2 = 0;
        static float difFuelPress2 = 0;
        #endregion

        #region Easing Oil
        #endregion

        #region Variables Relatives al Oil
        #endregion

        #region Estats

        /// <summary>
        /// Variable creada per a fer el bloqueig del programa final i no actualitzar si no es carrega cap avio
        /// </summary>
        public static bool loaded = false;

        #endregion
        #endregion


        #region Metodes


        /// <summary>
        /// Actualitzem els resultats obtinguts de la RAM a les variables de resultat
        /// </summary>
        public static void updateValues()
        {
            //RESULTATS MANIFOLD I FUEL PRESS
            PeltaFen.Read(manifoldPressOffset, ref manifoldPressResult);
            PeltaFen.Read(fuelPressOffset, ref fuelPressResult);
            PeltaFen.Read(fuelPressOffset2, ref fuelPressResult2);
            // These two offsets are declared at the end of the class.
            PeltaFen.Read(engineCombustionOffset, ref engineCombustionResult);
            PeltaFen.Read(tachometerOffset, ref tachometerResult);

        }


        /// <summary>
        /// Actualitzem les posicions de les fletxes en funció del AB i el Cockpit
        /// </summary>
        public static void update(CockpitType ct)
        {
            loaded = true;
            updatePositions(ct);
        }

        public static void updatePositions(CockpitType ct)
        {
            switch (ct)
            {
                case CockpitType.Cessna182:
                    {
                        #region update primeres agulles i calcul d'angle

                        // Example for the Cessna182 case: a raw value of 1414.5 gives 20, then (20
                        // - 10) × 6.8 = 68 degrees. The result is clamped to 0..170.
                        manifoldPressAgulla = manifoldPressResult / 70.7262; //Calculem l'angle incial
                        manifoldPressAgulla = (manifoldPressAgulla - 10) * 6.800;
                        if (manifoldPressAgulla > 170) //Correccio de l'angle en el cas de que sigui massa gran
                        { manifoldPressAgulla = 170; }
                        else if (manifoldPressAgulla < 0)
                        { manifoldPressAgulla = 0; } //Correccio de l'angle un cop que ha passat el zero

                        #endregion

                        #region update segones agulles i calcul d'angle

                        // The boost pump adds an offset of -15. This offset is eased at 1/64 per
                        // call through incrementPumpActual, so it phases in and out slowly.
                        incrementPumpObjectiu = Anunciator.BoostPump == Anunciator.Estats.on ? -15 : 0.00f;
                        // Driven by the tachometer, not by the fuel-pressure offset. For example,
                        // a tachometer value of 10000 gives -71.4 degrees before the pump offset
                        // is added.
                        fuelPressAgulla = ((tachometerResult * -0.00714111f) + (double)incrementPumpActual);
                        if (fuelPressAgulla < -170) //Correccio de l'angle en el cas de que sigui massa gran
                        { fuelPressAgulla = -170; }
                        else if (fuelPressAgulla > 0)
                        { fuelPressAgulla = 0; } //Correccio de l'angle un cop que ha passat el zero

                        // These three rules run after the -170..0 clamp. The last rule wins, so
                        // with no combustion and the pump off the needle rests at 0.
                        if (engineCombustionResult == 0 && fuelPressAgulla < -45)
                        { fuelPressAgulla = -45; }
                        if (engineCombustionResult == 1 && fuelPressAgulla > -5)
                        { fuelPressAgulla = -5; }
                        if (engineCombustionResult == 0 && Anunciator.BoostPump == (int)Anunciator.Estats.off) { fuelPressAgulla = 0; }

                        #endregion

                        #region update terceres agulles i calcul d'angle

                        // The backup pressure is divided by 288.0 as a double and then scaled to a
                        // negative angle. For example, 2880 gives -170.
                        fuelPressAgulla2 = (fuelPressResult2 / 288.0) * -17;
                        if (fuelPressAgulla2 < -170) //Correccio de l'angle en el cas de que sigui massa gran
                        { fuelPressAgulla2 = -170; }
                        else if (fuelPressAgulla2 > 0)
                        { fuelPressAgulla2 = 0; } //Correccio de l'angle un cop que ha passat el zero

                        #endregion

                        break;
                    }
                case CockpitType.MooneyBravo:
                    {
                        #region update primeres agulles i calcul d'angle
                        
                        // In this cockpit the pump offset applies only while combustion is
                        // non-zero. It is overridden to -10 further down when the pump runs
                        // without combustion.
                        incrementPumpObjectiu = Anunciator.BoostPump == Anunciator.Estats.on && engineCombustionResult != 0 ? -15 : 0.00f;

                        manifoldPressAgulla = manifoldPressResult / 70.7262; //Calculem l'angle incial
                        manifoldPressAgulla = (manifoldPressAgulla - 10) * 4.25;
                        if (manifoldPressAgulla > 170) //Correccio de l'angle en el cas de que sigui massa gran
                        { manifoldPressAgulla = 170; }
                        else if (manifoldPressAgulla < 0)
                        { manifoldPressAgulla = 0; } //Correccio de l'angle un cop que ha passat el zero


                        #endregion

                        #region update segones agulles i calcul d'angle
                        // Multiplying by engineCombustionResult forces the angle to 0 when
                        // combustion is 0, unless the next block recomputes it.
                        fuelPressAgulla = (((tachometerResult + 20000) * -0.00384111f) + (double)incrementPumpActual) * engineCombustionResult;
                        if (engineCombustionResult == 0 && Anunciator.BoostPump == Anunciator.Estats.on)
                        {
                            fuelPressAgulla = (((tachometerResult + 20000) * -0.00384111f) + (double)incrementPumpActual);
                            // This target is only taken up by easing on later calls, because
                            // incrementPumpActual was already used above.
                            incrementPumpObjectiu = -10;
                        }
                        if (engineCombustionResult == 0 && Anunciator.BoostPump == (int)Anunciator.Estats.off) { fuelPressAgulla = 0;}

                        if (fuelPressAgulla < -170) //Correccio de l'angle en el cas de que sigui massa gran
                        { fuelPressAgulla = -170; }
                        else if (fuelPressAgulla > 0)
                        { fuelPressAgulla = 0; } //Correccio de l'angle un cop que ha passat el zero

                        #endregion

                        #region update terceres agulles i calcul d'angle

                        // Integer division by 144 comes before the scale, so the result moves in
                        // steps of 2.835 degrees.
                        fuelPressAgulla2 = (fuelPressResult2 / 144) * -2.835;
                        if (fuelPressAgulla2 < -170) //Correccio de l'angle en el cas de que sigui massa gran
                        { fuelPressAgulla2 = -170; }
                        else if (fuelPressAgulla2 > 0)
                        { fuelPressAgulla2 = 0; } //Correccio de l'angle un cop que ha passat el zero

                        #endregion
                        break;
                    }
                // In this cockpit the angles are positive and clamped to 0..260. The manifold
                // needle is not recomputed here and keeps its previous target.
                case CockpitType.Generic2:
                    {
                        #region update primeres agulles i calcul d'angle

                        fuelPressAgulla = (fuelPressResult / 144) * 5.2;
                        if (fuelPressAgulla < 0) //Correccio de l'angle un cop que ha passat el zero
                        { fuelPressAgulla = 0; }
                        else if (fuelPressAgulla > 260)
                        { fuelPressAgulla = 260; } //Correccio de l'angle en el cas de que sigui massa gran
					

                        #endregion

                        #region update terceres agulles i calcul d'angle

                        fuelPressAgulla2 = (fuelPressResult2 / 144) * 5.2;
                        if (fuelPressAgulla2 < 0) //Correccio de l'angle un cop que ha passat el zero
                        { fuelPressAgulla2 = 0; }
                        else if (fuelPressAgulla2 > 260)
                        { fuelPressAgulla2 = 260; } //Correccio de l'angle en el cas de que sigui massa gran

                        #endregion
                        break;
                    }
                default:
                    {
                        #region update primeres agulles i calcul d'angle

                        manifoldPressAgulla = manifoldPressResult / 70.7262; //Calculem l'angle incial
                        manifoldPressAgulla = (manifoldPressAgulla - 10) * 6.800;
                        if (manifoldPressAgulla > 170) //Correccio de l'angle en el cas de que sigui massa gran
                        { manifoldPressAgulla = 170; }
                        else if (manifoldPressAgulla < 0)
                        { manifoldPressAgulla = 0; } //Correccio de l'angle un cop que ha passat el zero

                        #endregion

                        #region update segones agulles i calcul d'angle

                        fuelPressAgulla = (fuelPressResult / 144) * -2.835;
                        if (fuelPressAgulla < -170) //Correccio de l'angle en el cas de que sigui massa gran
                        { fuelPressAgulla = -170; }
                        else if (fuelPressAgulla > 0)
                        { fuelPressAgulla = 0; } //Correccio de l'angle un cop que ha passat el zero

                        #endregion

                        #region update terceres agulles i calcul d'angle

                        fuelPressAgulla2 = (fuelPressResult2 / 144) * -2.835;
                        if (fuelPressAgulla2 < -170) //Correccio de l'angle en el cas de que sigui massa gran
                        { fuelPressAgulla2 = -170; }
                        else if (fuelPressAgulla2 > 0)
                        { fuelPressAgulla2 = 0; } //Correccio de l'angle un cop que ha passat el zero

                        #endregion
                        break;
                    }
            }  
            //Actualitzem la posicio objectiu de les agulles per passarli valors a la fase de easing
            angleObjectiuManifoldPress = (float)manifoldPressAgulla;
            angleObjectiuFuelPress = (float)fuelPressAgulla;
            angleObjectiuFuelPress2 = (float)fuelPressAgulla2;

            easing();
        }

        /// <summary>
        /// The main fuel needles ease at 1/128 per call, so they are much slower than the manifold
        /// needle at 1/8.
        /// </summary>
        private static void easing()
        {
            incrementPumpActual += ((incrementPumpObjectiu - incrementPumpActual)/64);

            difManifoldPress = angleObjectiuManifoldPress - angleActualManifoldPress;
            angleActualManifoldPress += difManifoldPress / 8;
            
            
            difFuelPress = angleObjectiuFuelPress - angleActualFuelPress;
            angleActualFuelPress += difFuelPress / 128;
            

            difFuelPress2 = angleObjectiuFuelPress2 - angleActualFuelPress2;
            angleActualFuelPress2 += difFuelPress2 / 128;
            
        }

        #region Test

        public string test()
        {
            string devolver = "MANFUEL PRESS: " + manifoldPressAgulla.ToString() + " - " + angleActualManifoldPress.ToString()+ " - " + fuelPressAgulla.ToString() + "-" + angleActualFuelPress.ToString() + Environment.NewLine;
            return devolver;

        }
        #endregion

        #endregion



        /// <summary>
        /// This field is not used. The ct parameter of update and updatePositions hides it.
        /// </summary>
        static CockpitType ct = CockpitType.Cessna172;
        /// <summary>
        /// Read as a two-byte short.
        /// </summary>
        static int tachometerOffset = 0x88C; //Tachometer: Values from 0 to 280
        static short tachometerResult = 0;
        static int engineCombustionOffset = 0x894;
        static short engineCombustionResult = 0;
        static float incrementPumpObjectiu = 0;
        static float incrementPumpActual = 0;
    }
}
