// Stand-in for the desktop publishing application (desktop and server edition). The application
// is a host program that can't be had here, and Mono has no COM, so each of its objects is the
// transparent proxy of a StandIn. An object keeps its property values; a property of an interface
// type reads a child object of that type, made on first read; a collection holds a 1-based list
// that Add appends to, that the indexer reads by position or name and that foreach walks; other
// methods are recorded and answer a default or a new object of their return type. Late-bound
// (dynamic) calls are answered by name, ignoring case, as the application's IDispatch does. Casts
// and `is` answer by interface name, since each assembly embeds its own copy of the interop types.
// It computes nothing that the libraries compute; it knows only the few rules of the application's
// own that jobs read back (a new document's page and section, page offsets and sections, opening,
// deleting, moving and duplicating), each marked where it is answered, and a test answers for the
// rest (Answers, or a Func<object> value for a computed property).
namespace InDesignStandIn
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Runtime.Remoting;
    using System.Runtime.Remoting.Messaging;
    using System.Runtime.Remoting.Proxies;

    public class StandIn : RealProxy, IRemotingTypeInfo
    {
        /// <summary>
        /// VARIANT members for which the application hands back an object of its own even before
        /// anything is put there.
        /// </summary>
        private static readonly HashSet<string> ObjectVariants = new HashSet<string> { "VariableOptions" };

        /// <summary>The kind of an object that no interface describes.</summary>
        public interface IPlainObject
        {
        }

        private readonly Type _kind;
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private StandIn _owner;
        private StandIn _holder;

        /// <summary>The items of a collection, in order (position 1 is Items[0]).</summary>
        public readonly List<object> Items = new List<object>();

        /// <summary>Every method called on this object, with its arguments, in order.</summary>
        public readonly List<KeyValuePair<string, object[]>> Calls = new List<KeyValuePair<string, object[]>>();

        /// <summary>
        /// Answers that a test gives, by method name, for work of the application's own that the
        /// stand-in does not do (reading a file, importing styles).
        /// </summary>
        public readonly Dictionary<string, Func<object[], object>> Answers = new Dictionary<string, Func<object[], object>>();

        private StandIn(Type kind) : base(kind)
        {
            _kind = kind;
        }

        /// <summary>
        /// A new object of the named interface, such as "Application", as the given assembly
        /// declares it (the interop assembly by default). Objects made from it take their kinds
        /// from the same assembly, so a library's own enum values come back to it.
        /// </summary>
        public static dynamic Create(string kind, Assembly assembly = null)
        {
            return new StandIn(typeof(InDesign.Document).Assembly.GetType("InDesign." + kind, true)).New(kind, assembly);
        }

        /// <summary>A new object of the named interface, of the same assembly as this one.</summary>
        public object New(string kind, Assembly assembly = null)
        {
            return new StandIn(assembly?.GetType("InDesign." + kind) ?? Kind(kind)).GetTransparentProxy();
        }

        /// <summary>The StandIn behind an object of the stand-in.</summary>
        public static StandIn Of(object o)
        {
            return RemotingServices.IsTransparentProxy(o) ? RemotingServices.GetRealProxy(o) as StandIn : null;
        }

        public static bool IsStandIn(object o)
        {
            return Of(o) != null;
        }

        /// <summary>
        /// Appends an item to a collection, as the application does when it makes one. An item
        /// already held elsewhere (a page of a document put in a spread) keeps its first holder.
        /// </summary>
        public static object Put(object collection, object item)
        {
            var list = Of(collection);
            list.Items.Add(item);
            Of(item)._holder = Of(item)._holder ?? list;
            return item;
        }

        /// <summary>The calls of that name made on an object, one argument list each.</summary>
        public static List<object[]> CallsOf(object o, string name)
        {
            return Of(o).Calls.Where(c => c.Key == name).Select(c => c.Value).ToList();
        }

        public string TypeName
        {
            get { return _kind.FullName; }
            set { }
        }

        public bool CanCastTo(Type type, object o)
        {
            return type.IsAssignableFrom(_kind) || type == typeof(IDynamicMetaObjectProvider)
                   || _kind.Name == type.Name || _kind.GetInterfaces().Any(i => i.Name == type.Name && i.Namespace == type.Namespace);
        }

        private bool IsCollection
        {
            get { return typeof(IEnumerable).IsAssignableFrom(_kind); }
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var method = (MethodInfo)call.MethodBase;
            try
            {
                object result;
                if (method.Name == "GetMetaObject")
                    result = new Meta((Expression)call.Args[0], GetTransparentProxy());
                else if (method.Name.StartsWith("get_"))
                    result = call.ArgCount == 0 ? Get(method.Name.Substring(4), method.ReturnType) : Index(call.Args[0]);
                else if (method.Name.StartsWith("set_"))
                    result = Set(method.Name.Substring(4), call.Args[0]);
                else
                    result = Call(method.Name, call.Args, method.ReturnType);
                return new ReturnMessage(As(method.ReturnType, result), null, 0, call.LogicalCallContext, call);
            }
            catch (Exception e)
            {
                return new ReturnMessage(e, call);
            }
        }

        /// <summary>A number or enum value in the type the member declares, as a VARIANT is converted.</summary>
        private static object As(Type type, object value)
        {
            if (value == null || !type.IsValueType || type == typeof(void) || type.IsInstanceOfType(value))
                return value;
            return type.IsEnum ? Enum.ToObject(type, Convert.ToInt64(value)) : Convert.ChangeType(value, type);
        }

        private object Get(string name, Type type)
        {
            object value;
            if (IsCollection && name == "Count")
                return Items.Count;
            // A value a test stands in with for the application's own computation (such as
            // whether a story overflows) is computed on each read; an array comes back as the
            // application hands arrays back, a new array of VARIANTs on each read.
            if (_values.TryGetValue(name, out value))
                return value is Func<object> ? ((Func<object>)value)() : value is Array ? ((Array)value).Cast<object>().ToArray() : value;
            // As in the application: a page's offset is its position in the document, its section
            // the last one starting at or before it, and the first section numbers its pages from
            // the document's start page number.
            if (name == "DocumentOffset" && _holder != null)
                return _holder.Position(this);
            if (name == "AppliedSection" && _holder != null && _holder._owner != null)
            {
                var offset = _holder.Position(this);
                return Of(_holder._owner.Get("Sections", Kind("Sections"))).Items.LastOrDefault(i => (int)DynamicGet(DynamicGet(i, "PageStart"), "DocumentOffset") <= offset);
            }
            if (name == "PageNumberStart" && _holder != null && _holder.Position(this) == 0)
                return Of(_holder._owner.Get("DocumentPreferences", Kind("DocumentPreference"))).Get("StartPageNumber", typeof(int));
            if (name == "Parent" && (_holder ?? this)._owner != null)
                return (_holder ?? this)._owner.GetTransparentProxy();
            if (type == typeof(object) && ObjectVariants.Contains(name))
                type = typeof(IPlainObject);
            if (type.IsInterface && type != typeof(IEnumerable))
            {
                var child = new StandIn(KindOrNull(type.Name) ?? type) { _owner = this };
                return _values[name] = child.GetTransparentProxy();
            }
            if (type == typeof(string))
                return "";
            return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }

        private object Set(string name, object value)
        {
            _values[name] = value;
            return null;
        }

        private object Index(object index)
        {
            if (index is string)
            {
                var item = Items.FirstOrDefault(i => Equals(Of(i).Get("Name", typeof(string)), index));
                if (item == null)
                    throw new ArgumentException("No item named " + index);
                return item;
            }
            var position = Convert.ToInt32(index);
            return Items[position < 0 ? Items.Count + position : position - 1];
        }

        private object Call(string name, object[] args, Type returnType)
        {
            Calls.Add(new KeyValuePair<string, object[]>(name, args));
            Func<object[], object> answer;
            if (Answers.TryGetValue(name, out answer))
                return answer(args);
            switch (name)
            {
                case "GetEnumerator":
                    return Items.ToList().GetEnumerator();
                case "ItemByID":
                    return Items.FirstOrDefault(i => Equals(Convert.ToString(Of(i).Get("Id", typeof(int))), Convert.ToString(args[0])));
                case "FirstItem":
                    return Items.First();
                case "LastItem":
                    return Items.Last();
                case "Delete":
                case "Remove":
                case "Untag":
                case "Unlink":
                    if (_holder != null)
                        _holder.Items.RemoveAt(_holder.Position(this));
                    return null;
                case "Add":
                    return Add(args, returnType.IsInterface ? returnType : Kind(ItemKindName()));
                // Opening reads the file into a new document; a document already open is handed back.
                case "Open":
                    var documents = Of(Get("Documents", Kind("Documents")));
                    var open = documents.Items.FirstOrDefault(d => Equals(Of(d).Get("FullName", typeof(string)), args[0]));
                    if (open != null)
                        return open;
                    var document = Of(documents.Add(new object[0], Kind("Document")));
                    document._values["FullName"] = args[0];
                    document._values["Name"] = System.IO.Path.GetFileName(Convert.ToString(args[0]));
                    return document.GetTransparentProxy();
                // A page moved to a spread leaves its own, and a spread left with no page goes.
                case "Move":
                    var target = Of(args.LastOrDefault(IsStandIn));
                    if (_kind.Name != "Page" || _holder == null || target == null)
                        break;
                    var from = _holder;
                    from.Items.RemoveAt(from.Position(this));
                    _holder = null;
                    StandIn.Put(target.Get("Pages", Kind("Pages")), GetTransparentProxy());
                    if (from.Items.Count == 0 && from._owner?._holder != null)
                        from._owner._holder.Items.RemoveAt(from._owner._holder.Position(from._owner));
                    return GetTransparentProxy();
                // A duplicate is a new object of the same kind with the same values.
                case "Duplicate":
                    var copy = new StandIn(_kind) { _owner = _owner };
                    foreach (var value in _values)
                        copy._values[value.Key] = value.Value;
                    return copy.GetTransparentProxy();
                case "Equals":
                    return ReferenceEquals(GetTransparentProxy(), args[0]);
                case "GetHashCode":
                    return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
                case "GetType":
                    return GetTransparentProxy().GetType();
                case "ToString":
                    return _kind.Name;
            }
            return returnType.IsInterface ? new StandIn(returnType) { _owner = this }.GetTransparentProxy() : Get("", returnType);
        }

        private int Position(StandIn item)
        {
            return Items.FindIndex(i => Of(i) == item);
        }

        /// <summary>
        /// Appends a new item. As in the application, a new document has one page and one section
        /// that starts there, and a new section starts at the page given, else at the last page.
        /// </summary>
        private object Add(object[] args, Type kind)
        {
            var item = new StandIn(kind) { _holder = this };
            Items.Add(item.GetTransparentProxy());
            if (kind.Name == "Document")
            {
                Of(item.Get("DocumentPreferences", item.Kind("DocumentPreference"))).Set("StartPageNumber", 1);
                Of(item.Get("Sections", item.Kind("Sections"))).Add(new[] { Of(item.Get("Pages", item.Kind("Pages"))).Add(args, item.Kind("Page")) }, item.Kind("Section"));
            }
            if (_kind.Name == "Sections")
                item.Set("PageStart", args.FirstOrDefault(IsStandIn) ?? Of(_owner.Get("Pages", Kind("Pages"))).Items.LastOrDefault());
            return item.GetTransparentProxy();
        }

        private string ItemKindName()
        {
            var name = _kind.Name;
            return name.EndsWith("ies") ? name.Substring(0, name.Length - 3) + "y" : name.TrimEnd('s');
        }

        private Type Kind(string name)
        {
            return KindOrNull(name) ?? typeof(InDesign.Document).Assembly.GetType("InDesign." + name, true);
        }

        private Type KindOrNull(string name)
        {
            return _kind.Assembly.GetType(_kind.Namespace + "." + name) ?? typeof(InDesign.Document).Assembly.GetType("InDesign." + name);
        }

        /// <summary>
        /// The interfaces this object answers to: its kind, then the whole interop declaration of
        /// the same name, since an embedded copy holds only the members its library calls.
        /// </summary>
        private IEnumerable<Type> Interfaces
        {
            get
            {
                var whole = typeof(InDesign.Document).Assembly.GetType("InDesign." + _kind.Name);
                return new[] { _kind, whole }.Where(t => t != null).SelectMany(t => new[] { t }.Concat(t.GetInterfaces()));
            }
        }

        public static object DynamicGet(object o, string name)
        {
            var standIn = Of(o);
            var property = standIn.Interfaces.SelectMany(t => t.GetProperties()).FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
            // A member that no interface here declares, named like a collection (Pages, Guides),
            // reads a collection of that kind, as the application's own objects have them.
            var type = property?.PropertyType ?? (name.EndsWith("s") ? standIn.KindOrNull(name) : null) ?? typeof(object);
            return As(type, standIn.Get(property?.Name ?? name, type));
        }

        public static object DynamicSet(object o, string name, object value)
        {
            Of(o).Set(name, value);
            return value;
        }

        public static object DynamicCall(object o, string name, object[] args)
        {
            var standIn = Of(o);
            var method = standIn.Interfaces.SelectMany(t => t.GetMethods()).FirstOrDefault(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase));
            return standIn.Call(method?.Name ?? name, args, method?.ReturnType ?? typeof(object));
        }

        public static object DynamicIndex(object o, object index)
        {
            return Of(o).Index(index);
        }

        /// <summary>Binds late-bound calls on an object of the stand-in to the methods above.</summary>
        private class Meta : DynamicMetaObject
        {
            public Meta(Expression expression, object value) : base(expression, BindingRestrictions.Empty, value)
            {
            }

            private DynamicMetaObject Bind(string method, Type type, params Expression[] args)
            {
                var self = Expression.Convert(Expression, typeof(object));
                var restriction = BindingRestrictions.GetExpressionRestriction(Expression.Call(typeof(StandIn).GetMethod("IsStandIn"), self));
                Expression call = Expression.Call(typeof(StandIn).GetMethod(method), new Expression[] { self }.Concat(args));
                return new DynamicMetaObject(type == typeof(void) ? (Expression)Expression.Block(call, Expression.Empty()) : Expression.Convert(call, type), restriction);
            }

            private static Expression Boxed(DynamicMetaObject value)
            {
                return Expression.Convert(value.Expression, typeof(object));
            }

            public override DynamicMetaObject BindGetMember(GetMemberBinder binder)
            {
                return Bind("DynamicGet", binder.ReturnType, Expression.Constant(binder.Name));
            }

            public override DynamicMetaObject BindSetMember(SetMemberBinder binder, DynamicMetaObject value)
            {
                return Bind("DynamicSet", binder.ReturnType, Expression.Constant(binder.Name), Boxed(value));
            }

            public override DynamicMetaObject BindInvokeMember(InvokeMemberBinder binder, DynamicMetaObject[] args)
            {
                return Bind("DynamicCall", binder.ReturnType, Expression.Constant(binder.Name), Expression.NewArrayInit(typeof(object), args.Select(Boxed)));
            }

            public override DynamicMetaObject BindGetIndex(GetIndexBinder binder, DynamicMetaObject[] indexes)
            {
                return Bind("DynamicIndex", binder.ReturnType, Boxed(indexes[0]));
            }

            public override DynamicMetaObject BindConvert(ConvertBinder binder)
            {
                var restriction = BindingRestrictions.GetExpressionRestriction(Expression.Call(typeof(StandIn).GetMethod("IsStandIn"), Expression.Convert(Expression, typeof(object))));
                return new DynamicMetaObject(Expression.Convert(Expression, binder.Type), restriction);
            }
        }
    }
}
