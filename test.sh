#!/bin/bash
# Builds and starts the site, then checks both pages against App_Data/Database.sql.
cd "$(dirname "$0")"
dotnet build src/无刷新级联 && npm install --no-save jsdom@29 || exit 1
./start.sh &
trap 'kill $!' EXIT
url=http://127.0.0.1:8080
for i in $(seq 120); do
    [ "$(curl -s -o /dev/null -w '%{http_code}' $url/Default.aspx)" = 200 ] && break
    sleep 1
done
passed=0 failed=0
check() {
    if [[ $2 == $3 ]]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1: $2"; fi
}
page=$(curl -s $url/Default.aspx | tr -d '\r\n\t' | sed 's/ selected="selected"//')
check "every department" "$page" '*ddlDepartment"*><option value="1">行政部</option><option value="2">财务部</option></select>*'
check "department 1's users" "$page" '*ddlUseDepart"><option value="1">张三</option><option value="2">李四</option></select>*'
check "department 2's options" "$(curl -s "$url/LoadUseDepart.aspx?InDepartId=2")" "<option value='3'>王五</option>"
check "an id that is no number" "$(curl -s "$url/LoadUseDepart.aspx?InDepartId=x")" ''
picked=$(node -e '
require("jsdom").JSDOM.fromURL(process.argv[1], { runScripts: "dangerously" }).then(dom => {
    const department = dom.window.document.getElementById("ddlDepartment");
    department.value = "2";
    department.dispatchEvent(new dom.window.Event("change"));
    setTimeout(() => console.log(dom.window.document.getElementById("ddlUseDepart").innerHTML), 3000);
});' $url/Default.aspx)
check "picking department 2" "$picked" "<option value=\"3\">王五</option>"
echo "$passed passed, $failed failed"
[ $failed = 0 ]
