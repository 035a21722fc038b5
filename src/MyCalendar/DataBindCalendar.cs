/*
 * Extends the standard ASP.NET Calendar so that its selected date can come from a data-bound
 * string. A date that cannot be parsed falls back to today.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.ComponentModel;

    namespace MyCalendar
    {

        /// <summary>
        /// The date string is exposed as a bindable property, and it is applied each time DataBind
        /// runs.
        /// </summary>
        public class DataBindCalendar : System.Web.UI.WebControls.Calendar
        {
            [Bindable(true)]
            public string BindDate { get; set; }

            public override void DataBind()
            {
                // The base binding runs first, so BindDate already holds the bound value when it
                // is parsed below.
                base.DataBind();

                DateTime parseResult = new System.DateTime();
                System.DateTime.TryParse(BindDate, out parseResult);
                // When TryParse fails it leaves the result at DateTime.MinValue, which is never
                // greater than MinValue. A null or unreadable BindDate therefore selects today.
                if (parseResult > System.DateTime.MinValue)
                {
                    this.SelectedDate = parseResult;
                }
                else //if the date cannot be parsed set to default
                {
                    this.SelectedDate = System.DateTime.Today;
                }
            }
        }
    }
