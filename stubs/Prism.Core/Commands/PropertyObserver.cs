// Stands in for the property observer behind ObservesProperty in Prism.Core's commands.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace Prism.Commands
{
    /// <summary>
    /// Watches a member path such as <c>() => State.InRecording</c>: it listens to PropertyChanged
    /// on every object along the path, re-hooks the rest of the path when an intermediate value is
    /// replaced, and calls the action whenever a watched property changes.
    /// </summary>
    internal sealed class PropertyObserver
    {
        private readonly List<MemberInfo> _path = new List<MemberInfo>();
        private readonly INotifyPropertyChanged[] _owners;
        private readonly PropertyChangedEventHandler[] _handlers;
        private readonly Action _action;

        public PropertyObserver(Expression expression, Action action)
        {
            _action = action;

            while (expression is MemberExpression member)
            {
                _path.Insert(0, member.Member);
                expression = member.Expression;
            }

            if (_path.Count == 0 || !(expression is ConstantExpression root))
            {
                throw new NotSupportedException("Only a member path that starts at a captured object can be observed.");
            }

            _owners = new INotifyPropertyChanged[_path.Count];
            _handlers = new PropertyChangedEventHandler[_path.Count];
            for (var i = 0; i < _path.Count; i++)
            {
                var level = i;
                _handlers[i] = (sender, e) => OnPropertyChanged(level, e.PropertyName);
            }

            Hook(0, root.Value);
        }

        private void Hook(int level, object owner)
        {
            for (var i = level; i < _path.Count; i++)
            {
                if (_owners[i] != null)
                {
                    _owners[i].PropertyChanged -= _handlers[i];
                }

                // An owner that does not implement INotifyPropertyChanged is skipped here without
                // error, so changes on it go unnoticed; Prism's observer throws
                // InvalidOperationException for such an object on the path.
                _owners[i] = owner as INotifyPropertyChanged;
                if (_owners[i] != null)
                {
                    _owners[i].PropertyChanged += _handlers[i];
                }

                owner = owner == null ? null : GetValue(_path[i], owner);
            }
        }

        private void OnPropertyChanged(int level, string propertyName)
        {
            if (!string.IsNullOrEmpty(propertyName) && propertyName != _path[level].Name)
            {
                return;
            }

            if (level + 1 < _path.Count)
            {
                Hook(level + 1, GetValue(_path[level], _owners[level]));
            }

            _action();
        }

        private static object GetValue(MemberInfo member, object owner)
        {
            return member is PropertyInfo property ? property.GetValue(owner) : ((FieldInfo)member).GetValue(owner);
        }
    }
}
