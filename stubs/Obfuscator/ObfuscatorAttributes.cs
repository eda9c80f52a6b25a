// Stand-in for the obfuscator's marker attributes: [NotConverted] and [NotRenamed] keep code as written.
using System;

public class NotConvertedAttribute : Attribute {
}

public class NotRenamedAttribute : Attribute {
}
