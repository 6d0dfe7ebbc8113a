using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnitTests.Timeline
{
    /// <summary>
    /// Stand-in for a wide interface (the engine gate, the providers): records every call and
    /// answers the members a test names; any other member answers its type's default.
    /// </summary>
    public class Recorder<T> : DispatchProxy where T : class
    {
        public List<(string Name, object[] Args)> Calls { get; } = new();
        public Dictionary<string, Func<object[], object>> Answers { get; } = new();

        public static (T Proxy, Recorder<T> Recorder) Create()
        {
            T proxy = Create<T, Recorder<T>>();
            return (proxy, (Recorder<T>)(object)proxy);
        }

        public Recorder<T> Answer(string name, Func<object[], object> answer)
        {
            Answers[name] = answer;
            return this;
        }

        public object[] ArgsOf(string name) => Calls.Single(c => c.Name == name).Args;

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            Calls.Add((targetMethod.Name, args));
            if (Answers.TryGetValue(targetMethod.Name, out var answer))
            {
                return answer(args);
            }
            Type type = targetMethod.ReturnType;
            return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }
    }
}
