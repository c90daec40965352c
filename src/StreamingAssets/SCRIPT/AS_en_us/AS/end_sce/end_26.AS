Ending 26
end()
