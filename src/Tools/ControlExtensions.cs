/*
 * Extension helpers for WinForms controls. They run an action on the control's thread and add or
 * remove data bindings. Bindings can be named by property strings or by lambda expressions; the
 * expression overloads take the names from GetNameFor and then call the string overloads.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Linq.Expressions;
using Mars.Common.Expressions;

namespace Mars.Common.Tools
{
  public static class ControlExtensions
  {
    /// <summary>
    /// Off the control's thread the action is only queued with BeginInvoke, and this method returns
    /// before it runs. On the owning thread it runs inline.
    /// </summary>
    public static void SyncInvoke(this Control control, Action action)
    {
      if (control.InvokeRequired)
      {
        control.BeginInvoke(action); return;
      }
      action();
    }

    public static void AddBinding(
      this Control control,
      string propertyName,
      object dataSource,
      string dataMember)
    {
      // Formatting is enabled, and OnPropertyChanged pushes each control change to the data source
      // at once.
      control.DataBindings.Add(propertyName, dataSource, dataMember, true, DataSourceUpdateMode.OnPropertyChanged);
    }

    public static void AddBinding<TValue, TDataSource, TControl>(
      this TControl control,
      Expression<Func<TControl, TValue>> controlProperty,
      TDataSource dataSource,
      Expression<Func<TDataSource, TValue>> dataSourceProperty)
    {
      AddBinding(control as Control,
        Expressions.ExpressionExtensions.GetNameFor(controlProperty),
        dataSource,
        Expressions.ExpressionExtensions.GetNameFor(dataSourceProperty));
    }

    public static void RemoveBinding(this Control control, string propertyName)
    {
      var binding = control.DataBindings.Cast<Binding>().SingleOrDefault(b => { return b.PropertyName == propertyName; });
      if (binding != null)
      {
        control.DataBindings.Remove(binding);
      }
    }

    public static void RemoveBinding<TValue, TControl>(
      this TControl control,
      Expression<Func<TControl, TValue>> controlProperty)
    {
      RemoveBinding(control as Control, Expressions.ExpressionExtensions.GetNameFor(controlProperty));
    }
  }
}
