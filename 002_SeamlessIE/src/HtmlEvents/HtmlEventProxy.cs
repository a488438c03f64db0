/*
 * Lets a managed delegate receive events from an HTML element through IHTMLElement2.attachEvent.
 * Create attaches the proxy object itself as the handler. When the event fires, the browser
 * invokes its default member, and COM interop delivers that call to IReflect.InvokeMember under
 * the name "[DISPID=0]". InvokeMember then calls the delegate with the proxy as sender and the
 * event object. Every other IReflect member answers from the HtmlEventProxy type. Detach or
 * Dispose removes the handler once, using the same event name and object that were attached.
 */
using System;

namespace HtmlEvents
{
  public class HtmlEventProxy : IDisposable, System.Reflection.IReflect
  {
    private HtmlEventHandler eventHandler;
    /// <summary>
    /// Always the proxy itself, so handlers receive the proxy rather than the element as sender.
    /// </summary>
    private object sender;
    /// <summary>
    /// The Type object that answers every IReflect query, so callers see the public members of
    /// HtmlEventProxy.
    /// </summary>
    private System.Reflection.IReflect typeIReflectImplementation;
    private SeamlessIE.myhtml.IHTMLElement2 htmlElement;
    /// <summary>
    /// Kept so that detachEvent receives the same name that was passed to attachEvent.
    /// </summary>
    private string eventName;

    private HtmlEventProxy(string eventName, SeamlessIE.myhtml.IHTMLElement2 htmlElement, HtmlEventHandler eventHandler)
    {
      this.eventName = eventName;
      this.htmlElement = htmlElement;
      this.sender = (object)this;
      this.eventHandler = eventHandler;
      Type type = typeof(HtmlEventProxy);
      typeIReflectImplementation = type;
    }

    /// <summary>
    /// Casts htmlElement to IHTMLElement2, so a non-element argument throws before anything is
    /// attached. The caller must keep the returned proxy in order to detach it later.
    /// </summary>
    internal static HtmlEventProxy Create(string eventName, object htmlElement, HtmlEventHandler eventHandler)
    {
      SeamlessIE.myhtml.IHTMLElement2 element = (SeamlessIE.myhtml.IHTMLElement2)htmlElement;
      HtmlEventProxy proxy = new HtmlEventProxy(eventName, element, eventHandler);
      element.attachEvent(eventName, proxy);
      return proxy;
    }

    /// <summary>
    /// The lock and the null check make any second call, whether from Dispose or directly, do
    /// nothing; afterwards HTMLElement returns null.
    /// </summary>
    public void Detach()
    {
      lock (this)
      {
        if ((this.htmlElement != null))
        {
          SeamlessIE.myhtml.IHTMLElement2 element = this.htmlElement;
          element.detachEvent(this.eventName, this);
          this.htmlElement = null;
        }
      }
    }

    /// <summary>
    /// Underlying IHTMLElement 
    /// </summary>
    internal SeamlessIE.myhtml.IHTMLElement2 HTMLElement
    {
      get { return this.htmlElement; }
    }

    #region IReflect Members

    System.Reflection.FieldInfo System.Reflection.IReflect.GetField(string name, System.Reflection.BindingFlags bindingAttr)
    {
      return typeIReflectImplementation.GetField(name, bindingAttr);
    }

    System.Reflection.FieldInfo[] System.Reflection.IReflect.GetFields(System.Reflection.BindingFlags bindingAttr)
    {
      return typeIReflectImplementation.GetFields(bindingAttr);
    }

    System.Reflection.MemberInfo[] System.Reflection.IReflect.GetMember(string name, System.Reflection.BindingFlags bindingAttr)
    {
      return typeIReflectImplementation.GetMember(name, bindingAttr);
    }

    System.Reflection.MemberInfo[] System.Reflection.IReflect.GetMembers(System.Reflection.BindingFlags bindingAttr)
    {
      return typeIReflectImplementation.GetMembers(bindingAttr);
    }

    System.Reflection.MethodInfo System.Reflection.IReflect.GetMethod(string name, System.Reflection.BindingFlags bindingAttr)
    {
      return typeIReflectImplementation.GetMethod(name, bindingAttr);
    }

    System.Reflection.MethodInfo System.Reflection.IReflect.GetMethod(string name, System.Reflection.BindingFlags bindingAttr, System.Reflection.Binder binder, Type[] types, System.Reflection.ParameterModifier[] modifiers)
    {
      return typeIReflectImplementation.GetMethod(name, bindingAttr, binder, types, modifiers);
    }

    System.Reflection.MethodInfo[] System.Reflection.IReflect.GetMethods(System.Reflection.BindingFlags bindingAttr)
    {
      return typeIReflectImplementation.GetMethods(bindingAttr);
    }

    System.Reflection.PropertyInfo[] System.Reflection.IReflect.GetProperties(System.Reflection.BindingFlags bindingAttr)
    {
      return typeIReflectImplementation.GetProperties(bindingAttr);
    }

    System.Reflection.PropertyInfo System.Reflection.IReflect.GetProperty(string name, System.Reflection.BindingFlags bindingAttr)
    {
      return typeIReflectImplementation.GetProperty(name, bindingAttr);
    }

    System.Reflection.PropertyInfo System.Reflection.IReflect.GetProperty(string name, System.Reflection.BindingFlags bindingAttr, System.Reflection.Binder binder, Type returnType, Type[] types, System.Reflection.ParameterModifier[] modifiers)
    {
      return typeIReflectImplementation.GetProperty(name, bindingAttr, binder, returnType, types, modifiers);
    }

    object System.Reflection.IReflect.InvokeMember(string name, System.Reflection.BindingFlags invokeAttr, System.Reflection.Binder binder, object target, object[] args, System.Reflection.ParameterModifier[] modifiers, System.Globalization.CultureInfo culture, string[] namedParameters)
    {
      // Only the default-member call is handled; any other name returns null without calling the
      // handler. With no arguments, or a first argument that is not IHTMLEventObj2, the handler
      // receives a null event object.
      if (name.ToString().Equals("[DISPID=0]"))
      {
        if (this.eventHandler != null)
        {
          SeamlessIE.myhtml.IHTMLEventObj2 eventArg;
          if (args.Length > 0)
          {
            eventArg = args[0] as SeamlessIE.myhtml.IHTMLEventObj2;
          }
          else
          {
            eventArg = null;
          }
          eventHandler(this.sender, eventArg);
        }
      }
      return null;
    }

    Type System.Reflection.IReflect.UnderlyingSystemType
    {
      get { return typeIReflectImplementation.UnderlyingSystemType; }
    }

    #endregion

    #region IDisposable Members

    public void Dispose()
    {
      Detach();
    }

    #endregion


    /// <summary>
    /// Event names in the "on"-prefixed form that attachEvent takes as eventName.
    /// </summary>
    public enum HtmlEventsEnum
    {
      onabort,
      onactivate,
      onafterprint,
      onafterupdate,
      onbeforeactivate,
      onbeforecopy,
      onbeforecut,
      onbeforedeactivate,
      onbeforeeditfocus,
      onbeforepaste,
      onbeforeprint,
      onbeforeunload,
      onbeforeupdate,
      onblur,
      onbounce,
      oncellchange,
      onchange,
      onclick,
      oncontextmenu,
      oncontrolselect,
      oncopy,
      oncut,
      ondataavailable,
      ondatasetchanged,
      ondatasetcomplete,
      ondblclick,
      ondeactivate,
      ondrag,
      ondragend,
      ondragenter,
      ondragleave,
      ondragover,
      ondragstart,
      ondrop,
      onerror,
      onerrorupdate,
      onfilterchange,
      onfinish,
      onfocus,
      onfocusin,
      onfocusout,
      onhelp,
      onkeydown,
      onkeypress,
      onkeyup,
      onlayoutcomplete,
      onload,
      onlosecapture,
      onmousedown,
      onmouseenter,
      onmouseleave,
      onmousemove,
      onmouseout,
      onmouseover,
      onmouseup,
      onmousewheel,
      onmove,
      onmoveend,
      onmovestart,
      onpaste,
      onpropertychange,
      onreadystatechange,
      onreset,
      onresize,
      onresizeend,
      onresizestart,
      onrowenter,
      onrowexit,
      onrowsdelete,
      onrowsinserted,
      onscroll,
      onselect,
      onselectionchange,
      onselectstart,
      onstart,
      onstop,
      onsubmit,
      onunload,
    }
  }
}
