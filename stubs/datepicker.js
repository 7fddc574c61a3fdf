// Stand-in for the Zapatec date picker: Zapatec.Calendar.setup({ inputField, button, ifFormat,
// onUpdate }) makes a click on button open a date box beside it; the picked date is written into
// inputField in ifFormat (%d, %m, %b, %Y; dd/mm/yyyy by default) and onUpdate(cal) is called.
var Zapatec = { Calendar: {
    setup: function (o) {
        var field = document.getElementById(o.inputField);
        var button = typeof o.button == "string" ? document.getElementById(o.button) : o.button;
        var at = button || field, box = document.createElement("input");
        box.type = "date";
        box.style.display = "none";
        at.parentNode.insertBefore(box, at.nextSibling);
        var cal = {
            show: function () { box.style.display = ""; box.focus(); },
            hide: function () { box.style.display = "none"; }
        };
        box.onchange = function () {
            if (!box.value) return;
            var p = box.value.split("-");
            cal.date = new Date(p[0], p[1] - 1, p[2]);
            field.value = Zapatec.Calendar.format(cal.date, o.ifFormat || "%d/%m/%Y");
            cal.hide();
            if (o.onUpdate) o.onUpdate(cal);
        };
        if (button) button.addEventListener("click", cal.show);
        return cal;
    },
    format: function (d, f) {
        var two = function (n) { return ("0" + n).slice(-2); };
        return f.replace("%d", two(d.getDate())).replace("%m", two(d.getMonth() + 1))
            .replace("%b", "JanFebMarAprMayJunJulAugSepOctNovDec".substr(d.getMonth() * 3, 3)).replace("%Y", d.getFullYear());
    }
} };
