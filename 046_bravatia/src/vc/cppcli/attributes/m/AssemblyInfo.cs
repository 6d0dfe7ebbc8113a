namespace vc.cppcli.attributes.m {
    using System;
    using System.Reflection;

    /// <summary>Defines CppInlineNamespaceAttribute</summary>
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : System.Attribute {
        public CppInlineNamespaceAttribute(string value) {
        }
    }
}

namespace vc.cppcli.attributes.k {
    using System;
    using System.Reflection;

    /// <summary>Defines CppInlineNamespaceAttribute</summary>
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : System.Attribute {
        public CppInlineNamespaceAttribute(string value) {
        }
    }
}

namespace vc.cppcli.attributes.f {
    using System;
    using System.Reflection;

    /// <summary>Defines CppInlineNamespaceAttribute</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute {
        public CppInlineNamespaceAttribute(string value) {
        }
    }

}

namespace vc.cppcli.attributes.y {
    using System;
    using System.Reflection;

    /// <summary>Defines CppInlineNamespaceAttribute</summary>
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : System.Attribute {
        public CppInlineNamespaceAttribute(string value) {
        }
    }
}

namespace vc.cppcli.attributes.i {
    using System;
    using System.Reflection;

    /// <summary>Defines CppInlineNamespaceAttribute</summary>
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : System.Attribute {
        public CppInlineNamespaceAttribute(string value) {
        }
    }
}

namespace vc.cppcli.attributes.e {
    using System;
    using System.Reflection;

    /// <summary>Defines CppInlineNamespaceAttribute</summary>
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : System.Attribute {
        public CppInlineNamespaceAttribute(string value) {
        }
    }
}

namespace vc.cppcli.attributes.w {
    using System;
    using System.Reflection;

    /// <summary>Defines CppInlineNamespaceAttribute</summary>
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : System.Attribute {
        public CppInlineNamespaceAttribute(string value) {
        }
    }
}

namespace vc.cppcli.attributes.g {
    using System;
    using System.Reflection;

    /// <summary>Defines CppInlineNamespaceAttribute</summary>
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : System.Attribute {
        public CppInlineNamespaceAttribute(string value) {
        }
    }
}
