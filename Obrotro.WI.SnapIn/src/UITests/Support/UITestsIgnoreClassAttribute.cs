using System;

namespace UITests.Support
{
    /// <summary>
    /// UITestsIgnoreClassAttribute can be attached to a class to ignore this class.
    /// 
    /// UITestsIgnoreClassAttribute allows multiple use and is inheritable.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class UITestsIgnoreClassAttribute : Attribute
    {
        /// <summary>
        /// The ignore category is fixed at construction. There is no setter.
        /// </summary>
        private IgnoreCategory type;

        /// <summary>
        /// AllowMultiple lets one class carry several ignore entries. Inherited makes a test
        /// class's subclasses ignored as well.
        /// </summary>
        public UITestsIgnoreClassAttribute(IgnoreCategory type)
        {
            this.type = type;
        }

        public IgnoreCategory Type
        {
            get { return type; }
        }
    }

    /// <summary>
    /// UITestsIgnoreMemberAttribute extends UITestsIgnoreClassAttribute
    /// It is used as an attribute of a class to name a member that is to be ignored.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class UITestsIgnoreMemberAttribute : UITestsIgnoreClassAttribute
    {
        private string name;

        /// <summary>
        /// The member name is kept as given, with no check that such a member exists.
        /// </summary>
        public UITestsIgnoreMemberAttribute(string memberName, IgnoreCategory type)
            : base(type)
        {
            name = memberName;
        }

        public string MemberName
        {
            get { return name; }
        }
    }
}
