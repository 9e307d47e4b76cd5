// Stand-in for the Windows Phone accelerometer (Microsoft.Devices.Sensors), which a desktop
// does not have: after Start() it reports the simulated Reading every 20 ms, as the phone does.
using System;
using System.Globalization;
using System.Threading;
using Microsoft.Xna.Framework;

namespace Microsoft.Devices.Sensors
{
    public class Accelerometer : IDisposable
    {
        // The simulated reading, in g; ACCELEROMETER="x,y,z" sets its first value,
        // else the phone is held upright in landscape.
        public static Vector3 Reading = Parse(Environment.GetEnvironmentVariable("ACCELEROMETER"));
        /// <summary>
        /// This is a writable field, which the tests set to false to make Start fail. On the phone,
        /// IsSupported is a read-only property that reports whether the device has the sensor.
        /// </summary>
        public static bool IsSupported = true;

        private Timer timer;
        private bool disposed;

        public event EventHandler<SensorReadingEventArgs<AccelerometerReading>> CurrentValueChanged;

        public void Start()
        {
            if (!IsSupported)
                throw new AccelerometerFailedException(1, "The accelerometer is not supported on this device.");
            timer = new Timer(Tick, null, 20, 20);
        }

        public void Stop()
        {
            if (disposed)
                throw new ObjectDisposedException("Accelerometer");
            if (timer != null)
                timer.Dispose();
            timer = null;
        }

        public void Dispose()
        {
            if (!disposed)
                Stop();
            disposed = true;
        }

        private void Tick(object state)
        {
            var handler = CurrentValueChanged;
            if (handler != null)
                handler(this, new SensorReadingEventArgs<AccelerometerReading> { SensorReading = new AccelerometerReading { Acceleration = Reading } });
        }

        private static Vector3 Parse(string text)
        {
            if (String.IsNullOrEmpty(text))
                return new Vector3(-1, 0, 0);
            string[] parts = text.Split(',');
            return new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture),
                float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
        }
    }

    public struct AccelerometerReading
    {
        public Vector3 Acceleration;
    }

    public class SensorReadingEventArgs<T> : EventArgs
    {
        public T SensorReading;
    }

    public class AccelerometerFailedException : Exception
    {
        public int ErrorId;

        public AccelerometerFailedException(int errorId, string message) : base(message)
        {
            ErrorId = errorId;
        }
    }
}
