// Draws the report tables from the values the program writes into each page (the R object).
// Kept to ES5: the PDF tool's engine runs old JavaScript.
function show(v) {
    return v === undefined || v === null || v === '' ? '--' : v;
}

// One table: a row per measure, a column per dictionary of cols (missing values show "--").
function table(id, names, units, heads, cols) {
    var h = '<table><tr><th></th><th>' + heads.join('</th><th>') + '</th></tr>';
    for (var i = 0; i < names.length; i++) {
        var unit = units[names[i]] ? ' (' + units[names[i]] + ')' : '';
        h += '<tr><th>' + names[i] + unit + '</th>';
        for (var j = 0; j < cols.length; j++) {
            h += '<td>' + show(cols[j] ? cols[j][names[i]] : null) + '</td>';
        }
        h += '</tr>';
    }
    document.getElementById(id).innerHTML = h + '</table>';
}

// The measures the report setting lists for FVC, then MVV and VC, as far as the sheet holds them.
function measures(units) {
    var names = [];
    for (var i = 0; R.showFvc && i < R.items.length; i++) {
        names.push(R.items[i].name);
        units[R.items[i].name] = R.items[i].unit;
    }
    if (R.showMvv) {
        names.push('MVV');
        units.MVV = 'L/min';
    }
    if (R.showVc) {
        names.push('VC', 'IRV', 'ERV', 'IC');
    }
    return names;
}

// Shows the parts of the page the flags ask for: [data-show=name] when R[name] is true.
function flags() {
    var parts = document.querySelectorAll('[data-show]');
    for (var i = 0; i < parts.length; i++) {
        parts[i].style.display = R[parts[i].getAttribute('data-show')] ? '' : 'none';
    }
}

// The calibration report, from the model in R. Times are Unix seconds, shown in local time,
// temperatures tenths of a degree, volumes hundredths of a litre; pressures are in mmHg only
// when AtmosUnit is 0.
function calibration() {
    function two(n) { return (n < 10 ? '0' : '') + n; }
    function time(t) {
        if (!t) return '';
        var d = new Date(t * 1000);
        return d.getFullYear() + '-' + two(d.getMonth() + 1) + '-' + two(d.getDate()) + ' ' + two(d.getHours()) + ':' + two(d.getMinutes());
    }
    function env(t, h, a) { return t == null ? '' : (t / 10).toFixed(1) + '℃ / ' + show(h) + '% / ' + show(a) + (R.AtmosUnit === 0 ? 'mmHg' : 'hPa'); }
    function set(id, v) { document.getElementById(id).innerHTML = show(v); }
    set('SheetNumber', R.SheetNumber);
    set('DeviceSn', 'PF680 ' + R.DeviceSn);
    set('CalibrationTime', time(R.CalibrationTime));
    set('VerifyTime', time(R.VerifyTime));
    set('Env', env(R.Temperature, R.Humidity, R.Atmos));
    set('VerifyEnv', env(R.VerifyTemperature, R.VerifyHumidity, R.VerifyAtmos));
    set('Average', R.AverageBreath == null ? '' : (R.AverageBreath / 100).toFixed(2) + ' / ' + (R.AverageInhale / 100).toFixed(2));
    set('VerifyAverageBreath', R.VerifyAverageBreath);
    set('OperatorName', R.OperatorName);
    set('DoctorName', R.DoctorName);
    set('ResultType', R.ResultType);
    set('ReportTime', time(R.ReportTime));
}
