using System;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Calls its function every interval seconds while started; the UpdateHandlerFactory that made
	/// it drives it from the frame loop of its GameObject.
	/// </summary>
	public class UpdateHandler
	{
		private readonly IUpdateHandlerFactory _factory;
		private Action _updateFunc;
		private float _interval;
		private float _timeToNextUpdate;
		private double _timeSinceLastUpdate;

		public UpdateHandler(IUpdateHandlerFactory factory)
		{
			_factory = factory;
		}

		/// <summary>
		/// Seconds between the last two calls of the function (since the start for the first).
		/// </summary>
		public double ElapsedTime { get; private set; }

		public void SetUpdateFunc(Action updateFunc, float interval = 0f)
		{
			_updateFunc = updateFunc;
			_interval = interval;
		}

		/// <summary>
		/// The first call comes one interval later.
		/// </summary>
		public void StartUpdate()
		{
			StartUpdate(_interval);
		}

		/// <summary>
		/// The first call comes after delay seconds (0: on the next frame), then every interval.
		/// </summary>
		public void StartUpdate(float delay)
		{
			_timeToNextUpdate = delay;
			_timeSinceLastUpdate = 0;
			_factory.StartUpdate(this);
		}

		public void StopUpdate()
		{
			_factory.StopUpdate(this);
		}

		internal void Update(float deltaTime)
		{
			_timeSinceLastUpdate += deltaTime;
			_timeToNextUpdate -= deltaTime;
			if (_timeToNextUpdate > 0f)
			{
				return;
			}

			ElapsedTime = _timeSinceLastUpdate;
			_timeSinceLastUpdate = 0;
			_timeToNextUpdate = _interval;
			if (_updateFunc != null)
			{
				_updateFunc();
			}
		}
	}
}
