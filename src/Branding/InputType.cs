/*
 * Kinds of prompt input control, numbered from 0 with ComboBox as the default value.
 */
namespace AutomationManager.Common.Branding
{
    public enum InputType
    {
        ComboBox,
        CheckBox,
        RadioButton,
        DateTimePicker
    }
}
