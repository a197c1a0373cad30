/*
 * Watches the net weight of one scale on a background worker and drives a clear-scale prompt and
 * one digital output from it. Start picks the scale, loads the threshold and launches
 * worker_DoWork, which polls once every frequency milliseconds until Stop cancels it. Each poll
 * updates thresholdHit, ValidWeight and the two-reading history held in checkWeight and
 * previousWeight. CheckStatus then turns that state into form and output changes, passing the form
 * calls through InvokeThrough, which must be set before Start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SeltaTro.Utility;
using CbScale;
using ManagedFramework.Device.IO;
using SolleNia.Admin;

namespace SolleNia.Zero_Monitor
{
    public partial class ZeroMonitor : Component
    {


        /// <summary>
        /// Set true only on the poll that first exceeds the threshold, and only when the reading
        /// two polls earlier lay between 0 and clearScaleWeight; cleared whenever the weight is at
        /// or below the threshold.
        /// </summary>
        private bool _ValidWeight;

        public bool ValidWeight
        {
            get { return _ValidWeight; }
            private set {
                if (_ValidWeight != value)
                {
                    _ValidWeight = value;
                }
            }
        }

        /// <summary>
        /// The worker clears this once the weight drops to clearScaleWeight or less; while it is
        /// set, CheckStatus keeps the clear-scale form shown.
        /// </summary>
        private bool _ResetScale;

        public bool ResetScale
        {
            get { return _ResetScale; }
            set
            {
                if (_ResetScale != value)
                {
                    _ResetScale = value;
                }
            }
        }

        public Control InvokeThrough { get; set; }


        /// <summary>
        /// Poll interval in milliseconds, passed to Thread.Sleep; weightThreshold is replaced on
        /// every Start, and clearScaleWeight is the largest reading still counted as an empty
        /// scale.
        /// </summary>
        private int frequency = 1000;
        private double clearScaleWeight = 60.0;
        private double weightThreshold = 1000;

        public ZeroMonitor()
        {
            InitializeComponent();
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ZeroMonitor"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        public ZeroMonitor(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        public void Start()
        {
            thresholdHit = false;
            _ResetScale = false;
            _ValidWeight = false;

            //reset weight threshold
            weightThreshold = ZeroStateControl.WeightThreshold;

            // "S" is preferred over "A"; if neither is present the worker is never started, so the
            // prompt and the output are not touched.
            List<string> scales = new List<string>(ScaleDevice.ScaleList());
            if (scales.Contains("S"))
            {
                scale = "S";
            }
            else if (scales.Contains("A"))
            {
                scale = "A";
            }
            else
            {
                return;
            }

            backgroundWorker1.RunWorkerAsync();
        }

        public void Stop()
        {
            backgroundWorker1.CancelAsync();
            
            frmClearScale.HideClearScale();
        }

        private void worker_DoWork()
        {
            double currentWeight = 0;

            while (!backgroundWorker1.CancellationPending)
            {
               currentWeight = ScaleDevice.GetNet(scale).fValue;

               if (currentWeight > weightThreshold)
               {
                    // Only the first poll of a crossing judges the zero state, and later polls
                    // above the threshold leave ValidWeight as it is. Example with threshold 1000:
                    // readings 10, 500, 1200 leave checkWeight at 10 on the 1200 poll, so
                    // ValidWeight becomes true, while readings 90, 500, 1200 give false.
                    if (!thresholdHit)
                    {

                        //validate the zero state if the current weight
                        //and the previous weight are within the
                        //clearscaleweight

                        ValidWeight = (checkWeight <= clearScaleWeight && checkWeight >= 0);
                        

                        thresholdHit = true;
                    }

                    
                }
                else
                {
                    if (currentWeight <= clearScaleWeight)
                        ResetScale = false;
                    ValidWeight = false;
                    thresholdHit = false;
                }

                // The shift comes after the check, so on the next poll checkWeight holds the
                // reading from two polls back.
                checkWeight = previousWeight;
                previousWeight = currentWeight;

                
                CheckStatus(currentWeight);

                System.Threading.Thread.Sleep(frequency);
            }
        }

        private void CheckStatus(double weight)
        {
            //is zero state enabled
            if (ZeroStateControl.Enabled)
            {
                
                //is the scale in a reset
                if(ResetScale)
                {
                    InvokeThrough.Invoke(new Action(frmClearScale.ShowClearScale));
                }
                else
                {
                    //without a reset, do we have a valid weight and a threshold hit
                    if (!ValidWeight && thresholdHit)
                    {
                        InvokeThrough.Invoke(new Action(frmClearScale.ShowClearScale));
                    }
                    else
                    {
                        InvokeThrough.Invoke(new Action(frmClearScale.HideClearScale));
                    }
                }
            }
            else
            {
                InvokeThrough.Invoke(new Action(frmClearScale.HideClearScale));
            }


            // Output "1" is set true above the threshold only when ResetScale is set and the
            // weight exceeds 5000. It is set false for any other positive weight and true at zero
            // or below.
            if (weight > weightThreshold)
            {
                if (ResetScale && weight > 5000)
                {
                    TurnOnGreenLight();
                }

                else
                    TurnOnRedLight();
            }
            else if(weight > 0)
            {
                TurnOnRedLight();
            }
            else
            {
                TurnOnGreenLight();
            } 
        }

        private void TurnOnGreenLight()
        {
            IOManager.SetOutput("1",true);
        }

        private void TurnOnRedLight()
        {
            IOManager.SetOutput("1", false);
        }

        private double checkWeight = 0;
        private double previousWeight = 0;
        private String scale;
        private bool thresholdHit = false;

    }
}
