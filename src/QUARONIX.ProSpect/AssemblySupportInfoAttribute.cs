using System;

// This extension to the framework is used to expose additional attributes in the Assembly.
[AttributeUsage(AttributeTargets.Assembly)]
public class AssemblySupportInfoAttribute : Attribute
{
    /// <summary>
    /// Stored without a scheme; SupportEmailWithProtocol adds "mailto:" when a link target is
    /// needed.
    /// </summary>
    public string SupportEmail { get; set; }
    public string SupportEmailWithProtocol { get { return "mailto:" + SupportEmail; } }
    public string SupportWebsite { get; set; }

    /// <summary>
    /// Parameterless form lets the attribute be applied with named properties only; both values
    /// start empty.
    /// </summary>
    public AssemblySupportInfoAttribute() : this(string.Empty, string.Empty)
    {
    }
    public AssemblySupportInfoAttribute(string email, string website)
    {
        SupportEmail = email;
        SupportWebsite = website;
    }
}
