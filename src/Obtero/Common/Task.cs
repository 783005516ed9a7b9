using System;
using System.Collections.Generic;
using Obtero.Models.Data;

namespace Obtero.Common
{
	/// <summary>
	/// Runs steps in order. Each step ends by calling onFinish (or onFinishWithLastResult, which
	/// also sets LastResult); the first failing step ends the chain. At the end OnFinish runs, or
	/// OnError when a step failed and an error handler is set.
	/// </summary>
	public class Task<T>
	{
		public delegate void Step(Callbacks callbacks, T lastResult);

		public class Callbacks
		{
			public Action<Metadata> onFinish;
			public Action<Metadata, T> onFinishWithLastResult;
		}

		private readonly List<Step> _steps = new List<Step>();
		private Action _onFinish;
		private Action _onError;
		private int _next;

		public Metadata LastMetadata { get; private set; }

		public T LastResult { get; private set; }

		public void Add(Step step)
		{
			_steps.Add(step);
		}

		public void OnFinish(Action onFinish)
		{
			_onFinish = onFinish;
		}

		public void OnError(Action onError)
		{
			_onError = onError;
		}

		public void Start()
		{
			_next = 0;
			LastMetadata = Metadata.CreateSuccess();
			RunNext();
		}

		private void RunNext()
		{
			if (!LastMetadata.isSuccess || _next >= _steps.Count)
			{
				Action end = (!LastMetadata.isSuccess && _onError != null) ? _onError : _onFinish;
				if (end != null)
				{
					end();
				}
				return;
			}
			Step step = _steps[_next++];
			Callbacks callbacks = new Callbacks();
			callbacks.onFinish = metadata =>
			{
				LastMetadata = metadata;
				RunNext();
			};
			callbacks.onFinishWithLastResult = (metadata, result) =>
			{
				LastResult = result;
				callbacks.onFinish(metadata);
			};
			step(callbacks, LastResult);
		}
	}
}
