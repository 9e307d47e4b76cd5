/*
 * Wraps the phone accelerometer so game code can read its latest acceleration as plain floats. The
 * constructor starts the sensor and subscribes a handler that copies each new reading into a
 * shared vector, and the X, Y and Z properties return that vector directly. The XY, XZ and YZ
 * properties combine the vector with a reference direction stored by calibrate, which starts as
 * (-1, 0, 0). Dispose, or the finalizer, stops the sensor once if it was started.
 */
using System;
using System.Windows;
using Microsoft.Devices.Sensors;
using Microsoft.Xna.Framework;
using System.IO.IsolatedStorage;

namespace SantaLander
{
    public class AccelerometerData : IDisposable
    {
        // Object for polling the accelerometer sensor
        private Accelerometer accel;
        /// <summary>
        /// Set only when Start succeeds, so Dispose does not call Stop on a sensor that never
        /// started.
        /// </summary>
        private bool accelActive = false;

        private bool disposed = false;

        /// <summary>
        /// Reference direction captured by calibrate and used only by the angle properties.
        /// </summary>
        private float x;
        private float y;
        private float z;

        /// <summary>
        /// Latest reading, overwritten by each CurrentValueChanged event; it stays all zero until
        /// the first reading arrives.
        /// </summary>
        private Vector3 vector = new Vector3();
        public float X
        {
            get { return GetX(); }
        }
        public float Y
        {
            get { return GetY(); }
        }
        public float Z
        {
            get { return GetZ(); }
        }
        public float XY
        {
            get { return GetXY(); }
        }
        public float XZ
        {
            get { return GetXZ(); }
        }
        public float YZ
        {
            get { return GetYZ(); }
        }

        public AccelerometerData()
        {
            x = -1.0f;
            y = 0.0f;
            z = 0.0f;

            // Create the Accelerometer object
            accel = new Accelerometer();

            // A start failure is caught so the object is still usable, and the properties then
            // keep returning their default values.
            try
            {
                accel.Start();
                accelActive = true;
            }
            catch (AccelerometerFailedException e)
            {
                accelActive = false;
                string msg = String.Format(@"
                            Accelerometer threw an error with ErrorId {0} during the start operation with error message {1}", e.ErrorId, e.Message);
                MessageBox.Show(msg);
            }
            catch (UnauthorizedAccessException)
            {
                accelActive = false;
            }
            // Create an event handler that is called only when a new reading
            // is available

            accel.CurrentValueChanged +=
                new EventHandler<SensorReadingEventArgs<AccelerometerReading>>(accel_CurrentValueChanged);
        }

        /// <summary>
        /// Event handler for when the current Accelerometer reading changes
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event data.</param>
        public void accel_CurrentValueChanged(object sender, SensorReadingEventArgs<AccelerometerReading> e)
        {
                vector.X = e.SensorReading.Acceleration.X;
                vector.Y = e.SensorReading.Acceleration.Y;
                vector.Z = e.SensorReading.Acceleration.Z;

        }

        private float GetX()
        {
            return vector.X;
        }
        private float GetY()
        {
            return vector.Y;
        }
        private float GetZ()
        {
            return vector.Z;
        }
        // bonus stuff
        private float GetXY()
        {
            // Before calibrate, x is -1 and y is 0, so this is Acos(vector.Y); a reading with Y =
            // 0 gives about 1.571 radians. Math.Acos returns NaN when its argument lies outside -1
            // to 1.
            return (float)Math.Acos((vector.X * y - vector.Y * x));
        }

        private float GetXZ()
        {
            return (float)Math.Acos((vector.X * z - vector.Z * x));
        }
        private float GetYZ()
        {
            return (float)Math.Acos((-(vector.Y * z - vector.Z * y)));
        }
        /// <summary>
        /// Stores the current reading as the reference for XY, XZ and YZ.
        /// </summary>
        public void calibrate()
        {
            x = vector.X;
            y = vector.Y;
            z = vector.Z;
        }
        // End bonus stuff
        #region IDisposable Members

        ~AccelerometerData()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls, or a finalizer run after Dispose, do nothing.
            if (!this.disposed)
            {
                if (accelActive)
                {
                    try
                    {
                        accel.Stop();
                    }
                    catch (AccelerometerFailedException e)
                    {
                        string msg = String.Format(@"
                            Accelerometer threw an error with ErrorId {0} during the start operation with error message {1}", e.ErrorId, e.Message);
                        MessageBox.Show(msg);
                    }
                }

                // The sensor object itself is disposed only on an explicit Dispose, not from the
                // finalizer.
                if (disposing)
                    accel.Dispose();

                disposed = true;

            }
        }

        #endregion IDisposable Members

    }
}
